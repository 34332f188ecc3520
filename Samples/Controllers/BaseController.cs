/*
 * Base class for the sample controllers. It builds a WebPropertyGridBuilder around an object and
 * stores it in ViewBag, where the views read it. The shorter CreateWebPropertyGridBuilder
 * overloads all forward to the five-argument one. They fill in CategorizedAlphabetical sort,
 * AllProperties update mode and the first control ID where the caller leaves them out. Every
 * builder is wired to the two handlers declared here, and the chosen sort and update mode are also
 * copied into ViewBag.
 */
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Samples.Controllers
{
    public class BaseController : Controller
    {
        /// <summary>
        /// Only these two IDs lead to a ViewBag entry; a builder created with any other ID is
        /// configured but not stored, so the view cannot reach it.
        /// </summary>
        protected const string firstControlID = "WebPropertyGrid1";
        protected const string secondControlID = "WebPropertyGrid2";

        #region PropertyGridMember

        public void OnOverridePropertyAttributes(object sender, PropertyAttributesEventArgs e)
        {
            // Both conditions must hold: a property called Names is hidden only when the event
            // reports string as the object type, and all other properties keep their attributes.
            if (e.ObjectType == typeof(string) && e.PropertyName == "Names")
            {
                e.IsBrowsable = false;
            }
        }

        /// <summary>
        /// Update errors reported by the builder are received here and left without any action.
        /// </summary>
        public void OnOverrideUpdateError(object sender, UpdateErrorEventArgs e)
        {
        }

        protected void CreateWebPropertyGridBuilder(object objectDetails, IFormCollection form, PropertySort propertySort, UpdateMode updateMode, string controlID)
        {
            // The form is null on GET requests, because the short overloads pass null; it reaches
            // the builder unchanged.
            WebPropertyGridBuilder webPropertyGridBuilder = new WebPropertyGridBuilder(controlID, form);

            ViewBag.PropertySort = propertySort;
            ViewBag.UpdateMode = updateMode;

            webPropertyGridBuilder
                .OverridePropertyAttributes(OnOverridePropertyAttributes)
                .OverrideUpdateError(OnOverrideUpdateError)
                .PropertySort(propertySort)
                .SelectedObject(objectDetails)
                .UpdateMode(updateMode);

            // The early return keeps the first builder out of the second ViewBag slot.
            if (controlID == firstControlID)
            {
                ViewBag.WebPropertyGrid1 = webPropertyGridBuilder;

                return;
            }
            
            // Controllers that show two grids call this twice, once per ID, so each builder gets
            // its own ViewBag entry.
            if (controlID == secondControlID)
            {
                ViewBag.WebPropertyGrid2 = webPropertyGridBuilder;
            }
        }

        protected void CreateWebPropertyGridBuilder(object objectDetails, IFormCollection form, PropertySort propertySort, UpdateMode updateMode)
        {
            CreateWebPropertyGridBuilder(objectDetails, form, propertySort, updateMode, firstControlID);
        }

        protected void CreateWebPropertyGridBuilder(object objectDetails, IFormCollection form, PropertySort propertySort)
        {
            // Defaults: update mode AllProperties and the first control ID.
            CreateWebPropertyGridBuilder(objectDetails, form, propertySort, UpdateMode.AllProperties, firstControlID);
        }

        protected void CreateWebPropertyGridBuilder(object objectDetails, IFormCollection form)
        {
            CreateWebPropertyGridBuilder(objectDetails, form, PropertySort.CategorizedAlphabetical, UpdateMode.AllProperties, firstControlID);
        }

        protected void CreateWebPropertyGridBuilder(object objectDetails)
        {
            // This overload serves first requests, where nothing has been posted, so it passes a
            // null form.
            CreateWebPropertyGridBuilder(objectDetails, null, PropertySort.CategorizedAlphabetical, UpdateMode.AllProperties, firstControlID);
        }

        #endregion
    }
}
