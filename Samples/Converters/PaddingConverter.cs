/*
 * Offers six CSS padding widths in 5px steps, from 0px to 25px, as standard values.
 */
using System.ComponentModel;

namespace Samples.Converters
{
	public class PaddingConverter : WebStringConverter
	{
		private static string[] paddings = new string[] {
			"0px",
			"5px",
			"10px",
			"15px",
			"20px",
			"25px"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(paddings);
		}
	}
}
