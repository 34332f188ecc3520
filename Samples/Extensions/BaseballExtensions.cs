/*
 * Renders three HTML links, one per update mode, whose routes end in 0, 1 or 2. The link that
 * matches the updateMode passed in gets a gray border and green text, and the other two stay gray
 * with a transparent border.
 */
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Samples.Extensions
{
	public static class BaseballExtensions
	{
		public static HtmlString BaseballDetails_Links(this IHtmlHelper helper, object updateMode)
		{
			// Initialize link styles.

			string linkStyleNone = "border-color:transparent;color:gray;";
			string linkStyleChangedProperties = "border-color:transparent;color:gray;";
			string linkStyleAllProperties = "border-color:transparent;color:gray;";

			// Change link styles according to current update mode.

			switch ((UpdateMode)updateMode)
			{
				// An updateMode value that matches no case leaves all three links with the
				// unhighlighted style.
				case UpdateMode.None:
					linkStyleNone = "border-color:gray;color:green;";
					break;

				case UpdateMode.ChangedProperties:
					linkStyleChangedProperties = "border-color:gray;color:green;";
					break;

				case UpdateMode.AllProperties:
					linkStyleAllProperties = "border-color:gray;color:green;";
					break;
			}

			// Each style slot is followed by the same border-style and border-width, so the links
			// differ only in border and text color.
			string result = string.Format("<a href=\"/BasicFeatures/UpdateModes/0\" style=\"{0}border-style:solid;border-width:1px;\">None</a>&nbsp;&nbsp;<a href=\"/BasicFeatures/UpdateModes/1\" style=\"{1}border-style:solid;border-width:1px;\">ChangedProperties</a>&nbsp;&nbsp;<a href=\"/BasicFeatures/UpdateModes/2\" style=\"{2}border-style:solid;border-width:1px;\">AllProperties</a>", linkStyleNone, linkStyleChangedProperties, linkStyleAllProperties);
			return new HtmlString(result);
		}
	}
}
