/*
 * Renders the submitted weekly forecast as one HTML line per day. Each day's property holds an
 * image path, and the display word is cut out of its file name and HTML-encoded.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Samples.Models;
using Norsarex.WebPropertyGrid.Core;
using System.Net;

namespace Samples.Extensions
{
	public static class WeatherExtensions
	{
		/// <summary>
		/// Takes the text between the last '/' and the last '.', so a key without any '/' starts at
		/// index 0.
		/// </summary>
		private static string GetPropertyValue(string propertyKey)
		{
			// propertyKey = "/Images/SelectionChange/Small/Sunny.png" for Sunny so we
			// want to find the part between the last / and . which is "Sunny".
			int firstIndex = propertyKey.LastIndexOf('/') + 1;
			// The key must contain a '.' after its last '/'; otherwise the length is negative and
			// Substring throws, as it also would for a null key.
			int lastIndex = propertyKey.LastIndexOf('.');
			int length = lastIndex - firstIndex;
			string propertyValue = propertyKey.Substring(firstIndex, length);
			return WebUtility.HtmlEncode(propertyValue);
		}

		/// <summary>
		/// Each of the seven days is read separately and run through GetPropertyValue, so every day
		/// must hold a path like those in WeatherConverter.
		/// </summary>
		public static HtmlString WeatherDetails_Results(this IHtmlHelper helper, object builder, WeatherDetails weatherDetails)
		{
			string output = "No data submitted.";

			var webPropertyGridBuilder = builder as WebPropertyGridBuilder;
			if (webPropertyGridBuilder.UpdateOccurred)
			{
				// An update was sent.

				// Create the output string.
				output = string.Format("Monday = {0}<br />Tuesday = {1}<br />Wednesday = {2}<br />Thursday = {3}<br />Friday = {4}<br />Saturday = {5}<br />Sunday = {6}",
					GetPropertyValue(weatherDetails.Monday),
					GetPropertyValue(weatherDetails.Tuesday),
					GetPropertyValue(weatherDetails.Wednesday),
					GetPropertyValue(weatherDetails.Thursday),
					GetPropertyValue(weatherDetails.Friday),
					GetPropertyValue(weatherDetails.Saturday),
					GetPropertyValue(weatherDetails.Sunday)
					);
			}

			// Return the results.
			return new HtmlString(output);
		}
	}
}
