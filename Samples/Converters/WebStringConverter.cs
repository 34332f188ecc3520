using System.ComponentModel;

namespace Samples.Converters
{
	/// <summary>
	/// A string converter whose derived classes supply suggested values; any other text may
	/// still be typed.
	/// </summary>
	public class WebStringConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
		{
			return false;
		}
	}
}
