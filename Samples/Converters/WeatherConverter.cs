/*
 * Supplies forecast choices for a day, each entry pairing a bracketed image path with its display
 * text, without a placeholder entry.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class WeatherConverter : ImageValueConverter
	{
		internal const string Name = "Forecast";

		/// <summary>
		/// The results page recovers the day's text from the image file name, so each file name
		/// must match the text after the bracket.
		/// </summary>
		internal static readonly string[] Values = new string[] {
				"[/Images/SelectionChange/Small/Sunny.png]Sunny",
				"[/Images/SelectionChange/Small/Fair.png]Fair",
				"[/Images/SelectionChange/Small/Cloudy.png]Cloudy",
				"[/Images/SelectionChange/Small/Rain.png]Rain",
				"[/Images/SelectionChange/Small/Snow.png]Snow",
				"[/Images/SelectionChange/Small/Mix.png]Mix"
			};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
