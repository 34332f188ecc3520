/*
 * Serves three sample pages that show a box object in a property grid, with sizing that differs
 * from page to page. Each GET action starts from the Create sample and appends text to Text before
 * the grid is built. The POST actions start from an empty BoxDetails and pass the posted form to
 * the base helper with its defaults.
 */
using Samples.Models;
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Samples.Controllers
{
    public class DynamicDimensionsController : BaseController
    {
        #region DynamicWidthMember

        public IActionResult DynamicWidth()
        {
            BoxDetails objectBuilder = BoxDetails.Create();
            // Appending to Text lengthens the displayed value. This happens only on GET; after a
            // post, the value comes through the form.
            objectBuilder.Text += " that contains a long string";

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult DynamicWidth(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region DynamicHeightMember

        public IActionResult DynamicHeight()
        {
            BoxDetails objectBuilder = BoxDetails.Create();
            // Same lengthened text as the width page, so the height sample starts from an
            // identical value.
            objectBuilder.Text += " that contains a long string";

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult DynamicHeight(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region DynamicWidthAndHeightMember

        public IActionResult DynamicWidthAndHeight()
        {
            BoxDetails objectBuilder = BoxDetails.Create();
            // The combined sample uses the same appended text as the two single-dimension pages.
            objectBuilder.Text += " that contains a long string";

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult DynamicWidthAndHeight(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion
    }
}
