/*
 * Builds an inline-block div whose style attribute is assembled from the BoxDetails values and
 * puts the HTML-encoded Text inside it. Each CSS declaration is added only when its source value
 * is set, so a model with nothing set yields a div styled with display alone. Color, border-style
 * and font-family values are lowercased and HTML-encoded before they are inserted.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Models;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Samples.Extensions
{
	public static class BoxExtensions
	{
		public static HtmlString BoxDetails_Results(this IHtmlHelper helper, BoxDetails boxDetails)
		{
			string result;

			// Format results html.

			StringBuilder style = new StringBuilder();
			style.Append("<div style=\"display:inline-block;");
			if (!string.IsNullOrEmpty(boxDetails.BackColor))
			{
				style.AppendFormat("background-color:{0};", WebUtility.HtmlEncode(boxDetails.BackColor.ToLower()));
			}
			if (!string.IsNullOrEmpty(boxDetails.BorderColor))
			{
				style.AppendFormat("border-color:{0};", WebUtility.HtmlEncode(boxDetails.BorderColor.ToLower()));
			}
			// "None" skips border-style, and so does a null value.
			if (boxDetails.BorderStyle != null && boxDetails.BorderStyle != "None")
			{
				style.AppendFormat("border-style:{0};", WebUtility.HtmlEncode(boxDetails.BorderStyle.ToLower()));
			}
			if (!string.IsNullOrEmpty(boxDetails.BorderWidth))
			{
				// BorderWidth, Font.Size and Padding are encoded without lowercasing, so their
				// units keep the case given.
				style.AppendFormat("border-width:{0};", WebUtility.HtmlEncode(boxDetails.BorderWidth.ToString()));
			}
			// Font is dereferenced with no null check, unlike the string values above, so it must
			// be set.
			if (boxDetails.Font.Bold)
			{
				style.Append("font-weight:bold;");
			}
			if (boxDetails.Font.Italic)
			{
				style.Append("font-style:italic;");
			}
			if (!string.IsNullOrEmpty(boxDetails.Font.Name))
			{
				style.AppendFormat("font-family:{0};", WebUtility.HtmlEncode(boxDetails.Font.Name.ToLower()));
			}
			if (!string.IsNullOrEmpty(boxDetails.Font.Size))
			{
				style.AppendFormat("font-size:{0};", WebUtility.HtmlEncode(boxDetails.Font.Size.ToString()));
			}
			// Overline, Strikeout and Underline are collected so they share one declaration. With
			// Overline and Underline set, the output is text-decoration:overline underline;.
			var textDecorations = new List<string>();
			if (boxDetails.Font.Overline)
			{
				textDecorations.Add("overline");
			}
			if (boxDetails.Font.Strikeout)
			{
				textDecorations.Add("line-through");
			}
			if (boxDetails.Font.Underline)
			{
				textDecorations.Add("underline");
			}
			if (textDecorations.Count > 0)
			{
				// The decoration words are fixed literals, so they are joined without encoding.
				style.AppendFormat("text-decoration:{0};", string.Join(" ", textDecorations.ToArray()));
			}
			if (!string.IsNullOrEmpty(boxDetails.ForeColor))
			{
				style.AppendFormat("color:{0};", WebUtility.HtmlEncode(boxDetails.ForeColor.ToLower()));
			}
			if (!string.IsNullOrEmpty(boxDetails.Padding))
			{
				style.AppendFormat("padding:{0};", WebUtility.HtmlEncode(boxDetails.Padding.ToString()));
			}
			// Closes the style attribute and the opening tag before the text. The attribute is
			// never empty because it always starts with display:inline-block.
			style.Append("\">");
			style.Append(WebUtility.HtmlEncode(boxDetails.Text));
			style.Append("</div>");
			result = style.ToString();
			return new HtmlString(result);
		}
	}
}
