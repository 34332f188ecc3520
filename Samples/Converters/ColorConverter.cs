/*
 * Supplies color choices for a property, each entry pairing a bracketed color code with the
 * display name after the closing bracket.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class ColorConverter : ColorValueConverter
	{
		internal const string Name = "Color";
		internal const string Type = "ColorValueConverter";
		internal const string Description = "The color of the product.";

		/// <summary>
		/// The first entry has empty brackets, so its key parses to an empty string and only the
		/// prompt text remains.
		/// </summary>
		internal static readonly string[] Values = new string[] {
			"[](choose from list below)",
			"[#21C7EF]Blue",
			"[#6BCFA5]Green",
			"[#DEDB5A]Yellow",
			"[#FF8284]Pink",
			"[#DEA6DE]Purple",
			"[#CECBCE]Silver",
			"[#8C868C]Charcoal"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
