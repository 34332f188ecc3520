/*
 * Offers six fixed CSS pixel widths, 0px through 5px, as the standard values of a web string
 * property.
 */
using System.ComponentModel;

namespace Samples.Converters
{
	public class BorderWidthConverter : WebStringConverter
	{
		private static string[] widths = new string[] {
			"0px",
			"1px",
			"2px",
			"3px",
			"4px",
			"5px"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(widths);
		}
	}
}
