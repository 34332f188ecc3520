using System.ComponentModel;

namespace Samples.Converters
{
	/// <summary>
	/// A string converter whose values come from GetValues; the grid offers them as the only
	/// choices.
	/// </summary>
	public abstract class BaseConverter : StringConverter
	{
		public abstract string[] GetValues();

		public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
		{
			return new StandardValuesCollection(GetValues());
		}
	}
}
