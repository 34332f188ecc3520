/*
 * Adds Razor HtmlHelper entry points that start building a property grid from a client id,
 * optionally with a posted form collection, or that hand back a builder the caller already has.
 */
using System.Collections.Specialized;

namespace Norsarex.WebPropertyGrid.Mvc
{
    public static class MvcExtensions
    {
        public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(this System.Web.Mvc.HtmlHelper helper, string id)
        {
            return new WebPropertyGridBuilder(id);
        }

        /// <summary>
        /// Passes the form values to the builder along with the id.
        /// </summary>
        public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(this System.Web.Mvc.HtmlHelper helper, string id, NameValueCollection form)
        {
            return new WebPropertyGridBuilder(id, form);
        }

        /// <summary>
        /// Returns the same builder instance without changing it.
        /// </summary>
        public static WebPropertyGridBuilder Norsarex_WebPropertyGrid(this System.Web.Mvc.HtmlHelper helper, WebPropertyGridBuilder builder)
        {
            return builder;
        }

    }
}
