/*
 * Produces HTML for a computer specification view: a caption bar with two image buttons for
 * categorized or alphabetical property sorting, and a text summary of a ComputerDetails object.
 * The caption writes the current sort into a hidden PropertySort input and disables the button of
 * the active sort, so only the other choice can be clicked. Summary values pass through Encode
 * before they are placed into the markup.
 */
using Norsarex.WebPropertyGrid.Core;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Models;
using System;
using System.Net;

namespace Samples.Extensions
{
	public static class ComputerExtensions
	{
		/// <summary>
		/// Convert.ToString returns an empty string for null, so a missing value prints as nothing
		/// after its label.
		/// </summary>
		private static string Encode(object value)
		{
			return WebUtility.HtmlEncode(Convert.ToString(value));
		}
		public static HtmlString ComputerDetails_ToggleCaption(this IHtmlHelper helper, object propertySort)
		{
			string result;

			// Set attributes for inputs.

			string srcCategorized;
			string srcAlphabetical;
			// Any sort other than Categorized is treated as alphabetical. The active option shows
			// its 1 image and is disabled, and the other shows its 0 image.
			if ((PropertySort)propertySort == PropertySort.Categorized)
			{
				srcCategorized = "disabled=\"disabled\" src=\"/Images/PropertySorting/categorized1.png\"";
				srcAlphabetical = "src=\"/Images/PropertySorting/alphabetical0.png\"";
			}
			else
			{
				srcCategorized = "src=\"/Images/PropertySorting/categorized0.png\"";
				srcAlphabetical = "disabled=\"disabled\" src=\"/Images/PropertySorting/alphabetical1.png\"";
			}

			// Format results html.

			result = string.Format("<input name=\"PropertySort\" type=\"hidden\" value=\"{0}\" />" +
				"<table cellpadding=\"0\" cellspacing=\"0\" style=\"line-height:0px;width:100%;\">" +
					"<tr>" +
						"<td>" +
							"<input name=\"ImageButton1\" {1} style=\"height:22px;width:22px;\" title=\"Categorized\" type=\"image\" />" +
						"</td>" +
						"<td>" +
							"<input name=\"ImageButton2\" {2} style=\"height:22px;width:22px;\" title=\"Alphabetical\" type=\"image\" />" +
						"</td>" +
						"<td class=\"csCaption\">Computer Specification</td>" +
					"</tr>" +
				"</table>", propertySort.ToString(), srcCategorized, srcAlphabetical);
			return new HtmlString(result);
		}

		/// <summary>
		/// The values are listed in a fixed order separated by br tags, with no break after Video
		/// Card.
		/// </summary>
		public static HtmlString ComputerDetails_Results(this IHtmlHelper helper, ComputerDetails computerDetails)
		{
			string result;

			// Format results html.

			result = string.Format("Hard Drive = {0}<br />" +
				"Memory = {1}<br />" +
				"Operating System = {2}<br />" +
				"Optical Drive = {3}<br />" +
				"Processor = {4}<br />" +
				"Productivity Application = {5}<br />" +
				"Security Protection = {6}<br />" +
				"Video Card = {7}",
					Encode(computerDetails.HardDrive), Encode(computerDetails.Memory), Encode(computerDetails.OperatingSystem), Encode(computerDetails.OpticalDrive), Encode(computerDetails.Processor), Encode(computerDetails.ProductivityApplication), Encode(computerDetails.SecurityProtection), Encode(computerDetails.VideoCard));
			return new HtmlString(result);
		}
	}
}
