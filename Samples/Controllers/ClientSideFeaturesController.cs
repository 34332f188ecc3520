/*
 * Serves the client-side-feature sample pages with the usual GET and POST pairing. Each GET fills
 * the grid from a model's Create factory, and each POST starts from a new instance and passes the
 * posted form to the base helper with categorized sort. PropertySetting is the one page with two
 * grids. It builds a builder for each of two meal objects under the first and second control IDs,
 * so each ends up in its own ViewBag entry. That page's view is rendered without a model.
 */
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Samples.Models;

namespace Samples.Controllers
{
    public class ClientSideFeaturesController : BaseController
    {
        #region DataValidationMember

        public IActionResult PropertyValidation()
        {
            DataTypes objectBuilder = DataTypes.Create();

            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult PropertyValidation(IFormCollection form)
        {
            // The posted form, not the Create sample, supplies what the grid receives after a
            // post.
            DataTypes objectBuilder = new DataTypes();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion

        #region SelectionChangeMember

        public IActionResult SelectionChange()
        {
            WeatherDetails webrgDetails = WeatherDetails.Create();

            CreateWebPropertyGridBuilder(webrgDetails, null, PropertySort.Categorized);

            return View(webrgDetails);
        }

        [HttpPost]
        public IActionResult SelectionChange(IFormCollection form)
        {
            WeatherDetails webrgDetails = new WeatherDetails();

            CreateWebPropertyGridBuilder(webrgDetails, form, PropertySort.Categorized);

            return View(webrgDetails);
        }

        #endregion

        #region ClientControlEditorMember

        public IActionResult ClientControlEditor()
        {
            ButtonDetails objectBuilder = ButtonDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult ClientControlEditor(IFormCollection form)
        {
            ButtonDetails objectBuilder = new ButtonDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion

        #region PropertySettingMember

        public IActionResult PropertySetting()
        {
            MealDetails breakfastMeal = MealDetails.Create1();

            // The explicit control ID steers this builder into the WebPropertyGrid1 slot; the next
            // call uses the second ID for the other slot.
            CreateWebPropertyGridBuilder(breakfastMeal, null, PropertySort.Categorized, UpdateMode.AllProperties, firstControlID);

            MealDetails dinnerMeal = MealDetails.Create2();

            CreateWebPropertyGridBuilder(dinnerMeal, null, PropertySort.Categorized, UpdateMode.AllProperties, secondControlID);

            // No model is passed, because the page reaches both grids only through the ViewBag
            // entries set above.
            return View();
        }

        [HttpPost]
        public IActionResult PropertySetting(IFormCollection form)
        {
            MealDetails breakfastMeal = new MealDetails();

            CreateWebPropertyGridBuilder(breakfastMeal, form, PropertySort.Categorized, UpdateMode.AllProperties, firstControlID);

            MealDetails dinnerMeal = new MealDetails();

            // The same posted form goes to both builders; each was created with its own control
            // ID.
            CreateWebPropertyGridBuilder(dinnerMeal, form, PropertySort.Categorized, UpdateMode.AllProperties, secondControlID);

            return View();
        }

        #endregion

        #region CustomPickerMember

        public IActionResult CustomPicker()
        {
            EmailDetails objectBuilder = EmailDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult CustomPicker(IFormCollection form)
        {
            EmailDetails objectBuilder = new EmailDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion
    }
}
