/*
 * Produces HTML for the email sample: radio and checkbox lists of addresses, OK and Cancel picker
 * buttons, and a mock message rendered as header lines plus body. The results method combines
 * address headers and message headers in a fixed order, then appends the body. Address values are
 * split on semicolons and each address is encoded and wrapped in escaped angle brackets. Message
 * header values are appended raw, so callers encode them first.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Models;
using System.Net;
using System.Text;

namespace Samples.Extensions
{
	public static class EmailExtensions
	{
		/// <summary>
		/// value is appended without encoding, which lets the Content-Type argument embed a line
		/// break; callers must pass already-encoded text.
		/// </summary>
		private static string GetMessageHeader(string name, string value)
		{
			// Output a row like "Subject: Hi there".
			var output = new StringBuilder("");
			// Null or empty values print as "Unknown", so an empty subject still yields a
			// "Subject: Unknown" line.
			if (string.IsNullOrEmpty(value))
			{
				value = "Unknown";
			}
			output.Append(name);
			output.Append(": ");
			output.Append(value);
			output.Append("<br />");
			return output.ToString();
		}

		private static string GetAddressHeader(string name, string value)
		{
			// Output a row like "From: <email@email.com>".
			var output = new StringBuilder("");
			// Only Cc may stay empty; From and To fall back to "Unknown", shown as
			// "&lt;Unknown&gt;".
			if (name != "Cc" && string.IsNullOrEmpty(value))
			{
				value = "Unknown";
			}
			// An empty Cc leaves the builder empty, so the whole Cc line is omitted rather than
			// shown blank.
			if (!string.IsNullOrEmpty(value))
			{
				output.Append(name);
				output.Append(": ");
				char[] delimiterChars = new char[] { ';' };
				string[] emailAddresses = value.Split(delimiterChars);
				for (int i = 0; i < emailAddresses.Length; i++)
				{
					if (i > 0)
					{
						output.Append(", ");
					}
					// Angle brackets are written as entities so the browser shows them instead of
					// reading them as a tag.
					output.Append("&lt;");
					output.Append(WebUtility.HtmlEncode(emailAddresses[i].Trim()));
					output.Append("&gt;");
				}
				output.Append("<br />");
			}
			return output.ToString();
		}

		/// <summary>
		/// Inputs share one name so the browser allows only one selection; ids are numbered from 0
		/// by array position and tie each label to its input.
		/// </summary>
		public static HtmlString EmailDetails_RadioButtons(this IHtmlHelper helper, string[] emailAddresses)
		{
			// Create the output string.
			string output;
			var sb = new StringBuilder();
			sb.Append("<div id=\"RadioButtonList1\">");
			for (int i = 0; i < emailAddresses.Length; i++)
			{
				sb.Append("<div>");
				sb.AppendFormat("<input id=\"RadioButtonList1_{0}\" name=\"RadioButtonList1\" type=\"radio\" value=\"{1}\" />", i, WebUtility.HtmlEncode(emailAddresses[i]));
				sb.AppendFormat("<label for=\"RadioButtonList1_{0}\">{1}</label>", i, WebUtility.HtmlEncode(emailAddresses[i]));
				sb.Append("</div>");
			}
			sb.Append("</div>");
			output = sb.ToString();

			// Return the results.
			return new HtmlString(output);
		}

		/// <summary>
		/// All checkboxes share the name CheckBoxList1, so a form post sends every checked address
		/// under that one name.
		/// </summary>
		public static HtmlString EmailDetails_CheckBoxes(this IHtmlHelper helper, string[] emailAddresses)
		{
			// Create the output string.
			string output;
			var sb = new StringBuilder();
			sb.Append("<div id=\"CheckBoxList1\">");
			for (int i = 0; i < emailAddresses.Length; i++)
			{
				sb.Append("<div>");
				sb.AppendFormat("<input id=\"CheckBoxList1_{0}\" name=\"CheckBoxList1\" type=\"checkbox\" value=\"{1}\" />", i, WebUtility.HtmlEncode(emailAddresses[i]));
				sb.AppendFormat("<label for=\"CheckBoxList1_{0}\">{1}</label>", i, WebUtility.HtmlEncode(emailAddresses[i]));
				sb.Append("</div>");
			}
			sb.Append("</div>");
			output = sb.ToString();

			// Return the results.
			return new HtmlString(output);
		}

		public static HtmlString EmailDetails_PickerButtons(this IHtmlHelper helper, string identifier)
		{
			// Create the output string.
			string output;
			var sb = new StringBuilder();
			// identifier is inserted unencoded inside single quotes in the onclick script, so it
			// must not contain a quote character.
			sb.AppendFormat("<input onclick=\"SaveSettingsAndClose('{0}');\" type=\"button\" value=\"OK\" />", identifier);
			sb.AppendFormat("<input onclick=\"HidePicker('{0}');\" type=\"button\" value=\"Cancel\" />", identifier);
			output = sb.ToString();

			// Return the results.
			return new HtmlString(output);
		}

		/// <summary>
		/// After an update, builds the mock message; the Date header uses the "r" format, the RFC
		/// 1123 pattern, of the current UTC time.
		/// </summary>
		public static HtmlString EmailDetails_Results(this IHtmlHelper helper, object builder, EmailDetails emailDetails)
		{
			string output = "No data submitted.";

			var webPropertyGridBuilder = builder as Norsarex.WebPropertyGrid.Core.WebPropertyGridBuilder;
			if (webPropertyGridBuilder.UpdateOccurred)
			{
				// An update was sent.

				string date = string.Format("{0:r}", DateTime.UtcNow);

				// An empty body becomes "Unknown" before encoding, so the body line is never
				// blank.
				string message = emailDetails.Body;
				if (string.IsNullOrEmpty(message))
				{
					message = "Unknown";
				}
				message = WebUtility.HtmlEncode(message);

				// A missing subject stays empty here and GetMessageHeader turns it into "Unknown".
				string subject = emailDetails.Subject;
				if (!string.IsNullOrEmpty(subject))
				{
					subject = WebUtility.HtmlEncode(subject);
				}

				// Create the output string.
				output = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}<br />{8}<br />",
					GetAddressHeader("From", emailDetails.From),
					GetAddressHeader("To", emailDetails.To),
					GetAddressHeader("Cc", emailDetails.Cc),
					GetMessageHeader("Subject", subject),
					GetMessageHeader("Date", date),
					GetMessageHeader("MIME-Version", "1.0"),
					GetMessageHeader("Content-Type", "text/plain;<br />&nbsp;&nbsp;&nbsp;&nbsp;charset=\"us-ascii\""),
					GetMessageHeader("Content-Transfer-Encoding", "quoted-printable"),
					message
					);
			}

			// Return the results.
			return new HtmlString(output);
		}
	}
}
