/*
 * Renders the submitted data-type sample values as HTML lines, turning the object property into
 * text through SomeConverter before encoding it.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Converters;
using Samples.Models;
using System.Net;

namespace Samples.Extensions
{
	public static class DataTypesExtensions
	{
		public static HtmlString DataTypes_Results(this IHtmlHelper helper, object builder, DataTypes dataTypes)
		{
			string output = "No data submitted.";

			var webPropertyGridBuilder = builder as Norsarex.WebPropertyGrid.Core.WebPropertyGridBuilder;
			if (webPropertyGridBuilder.UpdateOccurred)
			{
				// An update was sent.

				var converter = new SomeConverter();
				// The two-argument ConvertTo uses no context and the current culture;
				// SomeConverter renders the object as "{ColorA, ColorB, ColorC}", or falls back to
				// the base conversion for other values.
				var strObject = (string)converter.ConvertTo(dataTypes.Object, typeof(string));

				// Create the output string.
				output = string.Format("Boolean = {0}<br />Date = {1}<br />Number = {2}<br />String = {3}<br />Object = {4}",
					dataTypes.Boolean,
					dataTypes.Date,
					dataTypes.Number,
					WebUtility.HtmlEncode(dataTypes.String),
					WebUtility.HtmlEncode(strObject)
					);
			}

			// Return the results.
			return new HtmlString(output);
		}
	}
}
