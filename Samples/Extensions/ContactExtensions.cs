/*
 * Builds the HTML summary shown after a contact form is submitted. Before any update it shows a
 * plain notice; with errors it shows the error count in red; otherwise it formats the contact as
 * an address block. Every user-entered field is HTML-encoded before it joins the markup.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Models;
using System.Net;

namespace Samples.Extensions
{
	public static class ContactExtensions
	{
		/// <summary>
		/// builder must be a WebPropertyGridBuilder; with any other object the as-cast yields null
		/// and reading UpdateOccurred throws.
		/// </summary>
		public static HtmlString ContactDetails_Results(this IHtmlHelper helper, object builder, ContactDetails contactDetails)
		{
			string output = "No data entered.";

			var webPropertyGridBuilder = builder as Norsarex.WebPropertyGrid.Core.WebPropertyGridBuilder;
			if (webPropertyGridBuilder.UpdateOccurred)
			{
				// An update was sent.

				if (webPropertyGridBuilder.UpdateErrorCount > 0)
				{
					// The update contains errors.
					output = string.Format("<span style=\"color:red;\">{0} update errors encountered, save canceled.</span>", webPropertyGridBuilder.UpdateErrorCount);
				}
				else
				{
					// The update passed validation.

					// This string will be filled in if applicable.
					string address2 = "";
					// When Address2 is empty nothing is inserted, so the city line follows
					// Address1 directly instead of leaving a blank line.
					if (!string.IsNullOrEmpty(contactDetails.Address2))
					{
						// Create the output string.
						address2 = WebUtility.HtmlEncode(contactDetails.Address2) + "<br />";
					}

					// Create the output string.
					output = string.Format("{0} {1}<br />{2}<br />{3}{4}, {5} {6}<br />{7}: {8}<br />{9}",
						WebUtility.HtmlEncode(contactDetails.FirstName),
						WebUtility.HtmlEncode(contactDetails.LastName),
						WebUtility.HtmlEncode(contactDetails.Address1),
						address2,
						WebUtility.HtmlEncode(contactDetails.City),
						WebUtility.HtmlEncode(contactDetails.State),
						WebUtility.HtmlEncode(contactDetails.ZIP),
						WebUtility.HtmlEncode(contactDetails.PhoneType.ToString()),
						WebUtility.HtmlEncode(contactDetails.PhoneNumber),
						WebUtility.HtmlEncode(contactDetails.Email)
						);
				}
			}

			// Return the results.
			return new HtmlString(output);
		}
	}
}
