using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Converters;
using Samples.Models;
using System.Net;
using System.Text;

namespace Samples.Extensions
{
	public static class DropdownExtensions
	{
		/// <summary>
		/// Builds table rows with two columns (key, value) per list; shorter lists are padded with
		/// empty cells.
		/// </summary>
		private static string OutputTableRows(List<string> names, List<string> types, List<string[]> values)
		{
			// Create the output.
			var output = new StringBuilder();
			// Determine the max value length across all lists.
			int maxValueLength = 0;
			// Row count follows the longest list, so every list gets a cell pair in every row.
			foreach (var valueArray in values)
			{
				if (maxValueLength < valueArray.Length)
				{
					maxValueLength = valueArray.Length;
				}
			}
			// Generate HTML table rows
			// -1 for headings
			// 0 for second row full of "Key" and "Value" headings
			// 1 and above for actual values
			for (int row = -1; row < maxValueLength; row++)
			{
				// Output row
				output.Append("<tr");
				// Row -1 is the heading and row 0 the Key/Value labels; values start at 1,
				// skipping each list's placeholder entry at index 0.
				if (row == -1)
				{
					// Output heading row
					output.Append(" style=\"background-color:#a0a0a0;color:white;");
				}
				else if (row == 0)
				{
					// Output second row with "Key" and "Value" values
					output.Append(" style=\"background-color:#b8b8b8;color:white;");
				}
				else if ((row % 2) == 1)
				{
					// Output odd numbered row
					output.Append(" style=\"background-color:#f0f0f0;");
				}
				else
				{
					// Output even numbered row
					output.Append(" style=\"background-color:#d8d8d8;");
				}
				output.Append("\">");
				// Iterate each list for this row
				for (int i = 0; i < names.Count; i++)
				{
					if (row == -1)
					{
						// Output heading row
						output.Append("<td colspan=\"2\" style=\"text-align:center;white-space:nowrap;\">");
						// Names and types are appended unencoded, so they must already be
						// HTML-safe; the trailing "s" pluralises each name.
						output.Append(names[i]);
						output.Append("s<br />(");
						output.Append(types[i]);
						output.Append(")</td>");
					}
					else if (row == 0)
					{
						// Output "Key" and "Value" values
						// Key
						output.Append("<td style=\"text-align:center;white-space:nowrap;\">");
						output.Append("Key");
						output.Append("</td>");
						// Value
						output.Append("<td style=\"text-align:center;white-space:nowrap;\">");
						output.Append("Value");
						output.Append("</td>");
					}
					else
					{
						// Create the output values
						string keyText = "";
						string valueText = "";
						string[] valueArray = values[i];
						// A row past this list's end leaves both cells empty.
						if (valueArray.Length > row)
						{
							// This value exists, parse the value.
							int keyBracketIndex = valueArray[row].IndexOf(']');
							// Entries must look like "[key]text"; for "[P101]Camcorder" the key is
							// "P101" and the value "Camcorder". An entry without ']' makes
							// Substring throw.
							keyText = valueArray[row].Substring(1, keyBracketIndex - 1);
							valueText = valueArray[row].Substring(keyBracketIndex + 1);
						}
						// Key
						output.Append("<td style=\"white-space:nowrap;\">&nbsp;");
						output.Append(keyText);
						output.Append("</td>");
						// Value
						output.Append("<td style=\"white-space:nowrap;\">");
						// Key and value text are written unencoded, so entries must not contain
						// raw markup.
						output.Append(valueText);
						output.Append("</td>");
					}
				}
				output.Append("</tr>");
			}
			return output.ToString();
		}

		/// <summary>
		/// Lists one "Name = value" line per entry; names and selections are matched by index and
		/// must have equal length.
		/// </summary>
		private static string OutputSelectedValues(List<string> names, List<string> selections)
		{
			// Create the output.
			var output = new StringBuilder();
			// Iterate each value.
			for (int i = 0; i < names.Count; i++)
			{
				output.Append(names[i]);
				output.Append(" = ");
				string selectedValue = selections[i];
				// Null or empty selections show "Not selected" instead of a blank.
				if (string.IsNullOrEmpty(selectedValue))
				{
					output.Append("Not selected");
				}
				else
				{
					output.Append(WebUtility.HtmlEncode(selectedValue));
				}
				output.Append("<br />");
			}
			return output.ToString();
		}

		/// <summary>
		/// Builds the lookup table from the five converters' value lists; the name, type and value
		/// lists must stay in the same order.
		/// </summary>
		public static HtmlString DropdownDetails_LookupTable(this IHtmlHelper helper, DropdownDetails dropdownDetails)
		{
			// Create the list of values.
			string output;

			var valueNames = new List<string>();
			valueNames.Add("Product");
			valueNames.Add("Color");
			valueNames.Add("Payment method");
			valueNames.Add("Package type");
			valueNames.Add("Delivery method");
			var valueTypes = new List<string>();
			valueTypes.Add(ProductConverter.Type);
			valueTypes.Add(ColorConverter.Type);
			valueTypes.Add(PaymentMethodConverter.Type);
			valueTypes.Add(PackageTypeConverter.Type);
			valueTypes.Add(DeliveryMethodConverter.Type);
			var valueValues = new List<string[]>();
			valueValues.Add(ProductConverter.Values);
			valueValues.Add(ColorConverter.Values);
			valueValues.Add(PaymentMethodConverter.Values);
			valueValues.Add(PackageTypeConverter.Values);
			valueValues.Add(DeliveryMethodConverter.Values);

			output = OutputTableRows(valueNames, valueTypes, valueValues);

			// Return the results.
			return new HtmlString(output);
		}

		/// <summary>
		/// Summarises the five dropdown selections, in the same order as the lookup table.
		/// </summary>
		public static HtmlString DropdownDetails_Results(this IHtmlHelper helper, DropdownDetails dropdownDetails)
		{
			// Create the list of values.
			string output;
			var valueNames = new List<string>();
			valueNames.Add("Product");
			valueNames.Add("Color");
			valueNames.Add("Payment method");
			valueNames.Add("Package type");
			valueNames.Add("Delivery method");
			var valueSelections = new List<string>();
			valueSelections.Add(dropdownDetails.Product);
			valueSelections.Add(dropdownDetails.Color);
			valueSelections.Add(dropdownDetails.PaymentMethod);
			valueSelections.Add(dropdownDetails.PackageType);
			valueSelections.Add(dropdownDetails.DeliveryMethod);
			
			output = OutputSelectedValues(valueNames, valueSelections);

			// Return the results.
			return new HtmlString(output);
		}
	}
}
