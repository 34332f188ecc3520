/*
 * Serves three sample pages that show the same box object in a property grid and differ only in
 * the view they render. Each page has a GET action and a POST action. The GET action fills the
 * grid from the sample data that BoxDetails.Create returns. The POST action starts from an empty
 * BoxDetails and passes the posted form to the base helper. The helper uses the default sort,
 * update mode and control ID, and puts the grid builder in ViewBag for the view.
 */
using Samples.Models;
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
                
namespace Samples.Controllers
{
    public class AppearanceController : BaseController
    {
        #region StandardAppearanceMember

        public IActionResult StandardAppearance()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult StandardAppearance(IFormCollection form)
        {
            // The POST path uses the parameterless constructor instead of Create, so the sample
            // values are not reapplied; the object goes to the builder together with the posted
            // form.
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region CustomizedAppearanceMember

        public IActionResult CustomizedAppearance()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult CustomizedAppearance(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region StyleSheetReplacementMember

        public IActionResult StyleSheetReplacement()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult StyleSheetReplacement(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion
    }
}
