using Samples.Models;
using System.ComponentModel;
using System.Globalization;

namespace Samples.Converters
{
	public class SomeConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object returnValue;

			// Only a SomeObject converted to string is formatted here; every other value or target
			// type goes to the base class.
			if ((value is SomeObject) && (destinationType == typeof(string)))
			{
				// This handles the ConvertTo from an instance of SomeObject to string.
				var so = value as SomeObject;
				// Return the string.
				returnValue = string.Format("{{{0}, {1}, {2}}}", so.ColorA, so.ColorB, so.ColorC);
			}
			else
			{
				// Fallback to base class for other types.
				returnValue = base.ConvertTo(context, culture, value, destinationType);
			}

			return returnValue;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
