/*
 * Serves the basic-feature sample pages, most of them as a GET and POST pair around one model
 * object. Each GET creates the model, and each POST starts from an empty instance and hands the
 * posted form to the base helper. PropertySorting reads the sort order from the posted fields.
 * UpdateModes turns a route id into an update mode and funnels its GET into the POST overload.
 * WebPropertyGrid1_Script sets caching and content-type headers and then renders a view for the
 * first grid's script.
 */
using Samples.Models;
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;

namespace Samples.Controllers
{
    public class BasicFeaturesController : BaseController
    {
        #region ContactFormMember

        public IActionResult ContactForm()
        {
            ContactDetails objectBuilder = new ContactDetails();

            // ContactDetails has no Create call here, so even the first request shows a
            // default-constructed object, sorted by category.
            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult ContactForm(IFormCollection form)
        {
            ContactDetails objectBuilder = new ContactDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion

        #region DropdownKeyValuePairsMember

        public IActionResult DropdownKeyValuePairs()
        {
            DropdownDetails objectBuilder = new DropdownDetails();

            // As with the contact form, the dropdown sample starts from the default constructor
            // rather than a factory.
            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult DropdownKeyValuePairs(IFormCollection form)
        {
            DropdownDetails objectBuilder = new DropdownDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion

        #region KeyboardInterfaceMember

        public IActionResult KeyboardInterface()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult KeyboardInterface(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region CategoryExpandingMember

        public IActionResult CategoryExpanding()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult CategoryExpanding(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form);

            return View(objectBuilder);
        }

        #endregion

        #region PropertySortingMember

        public IActionResult PropertySorting()
        {
            ComputerDetails computerDetails = ComputerDetails.Create();

            CreateWebPropertyGridBuilder(computerDetails, null, PropertySort.Categorized);

            return View(computerDetails);
        }

        [HttpPost]
        public IActionResult PropertySorting(IFormCollection form)
        {
            // Order matters: the two image buttons win over the hidden "PropertySort" field, and
            // NoSort remains only when none of the three was posted.
            PropertySort propertySort = PropertySort.NoSort;

            // Browsers post a clicked image button as two fields, name.x and name.y. A non-zero
            // Count on the .x key therefore means that button was pressed.
            if (form["ImageButton1.x"].Count != 0)
            {
                propertySort = PropertySort.Categorized;
            }
            else if (form["ImageButton2.x"].Count != 0)
            {
                propertySort = PropertySort.Alphabetical;
            }
            else if (form["PropertySort"].Count != 0)
            {
                // Enum.Parse accepts a member name such as Alphabetical and throws
                // ArgumentException when the text matches no PropertySort member.
                propertySort = (PropertySort)Enum.Parse(typeof(PropertySort), form["PropertySort"]);
            }

            // The chosen sort goes to the base helper with the default update mode and the first
            // control ID.
            ComputerDetails computerDetails = new ComputerDetails();

            CreateWebPropertyGridBuilder(computerDetails, form, propertySort);

            return View(computerDetails);
        }

        #endregion

        #region RenderModesMember

        public IActionResult RenderModes()
        {
            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            return View(objectBuilder);
        }

        [HttpPost]
        public IActionResult RenderModes(IFormCollection form)
        {
            BoxDetails objectBuilder = new BoxDetails();

            CreateWebPropertyGridBuilder(objectBuilder, form, PropertySort.Categorized);

            return View(objectBuilder);
        }

        #endregion

        #region WebPropertyGrid1_ScriptMember

        public IActionResult WebPropertyGrid1_Script()
        {
            // Cache-Control private lets only the browser cache this response. Expires is set 180
            // minutes past the current UTC time and formatted with "r", the RFC 1123 pattern, for
            // example "Mon, 01 Jan 2024 15:00:00 GMT".
            Response.Headers[Microsoft.Net.Http.Headers.HeaderNames.CacheControl] = "private";
            Response.ContentType = "application/x-javascript";
            Response.Headers[Microsoft.Net.Http.Headers.HeaderNames.Expires] = DateTime.UtcNow.AddMinutes(180.0).ToString("r");

            BoxDetails objectBuilder = BoxDetails.Create();

            CreateWebPropertyGridBuilder(objectBuilder, null, PropertySort.Categorized);

            // The view is sent with the JavaScript content type set above rather than the usual
            // HTML type.
            return View(objectBuilder);
        }

        #endregion
        
        #region UpdateModesMember

        public IActionResult UpdateModes(string id)
        {
            // The GET path calls the POST overload directly with a null form; HttpPost only limits
            // which requests route there, not direct calls.
            return UpdateModes(id, null);
        }

        [HttpPost]
        public IActionResult UpdateModes(string id, IFormCollection form)
        {
            // id "0" gives None, "2" gives AllProperties, and any other value, null
            // included, keeps ChangedProperties.
            UpdateMode updateMode = UpdateMode.ChangedProperties;

            if (id == "0")
            {
                updateMode = UpdateMode.None;
            }
            else if (id == "2")
            {
                updateMode = UpdateMode.AllProperties;
            }

            // Unlike the other POST actions, this one builds its model from Create on both GET and
            // POST, so the grid always starts from the sample data.
            BaseballDetails baseballDetails = BaseballDetails.Create();

            CreateWebPropertyGridBuilder(baseballDetails, form, PropertySort.Categorized, updateMode);

            return View(baseballDetails);
        }

        #endregion
    }
}
