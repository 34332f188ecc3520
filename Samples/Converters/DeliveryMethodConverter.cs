/*
 * Supplies delivery-method choices, each entry pairing a bracketed image path with the display
 * text after the closing bracket.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class DeliveryMethodConverter : ImageValueConverter
	{
		internal const string Name = "Delivery method";
		internal const string Type = "ImageValueConverter";
		internal const string Description = "How the product should be delivered.";

		/// <summary>
		/// The dropdown lookup table splits each entry at its first ']', so the key is the path and
		/// the rest is the text; the leading entry's empty brackets yield a blank key.
		/// </summary>
		internal static readonly string[] Values = new string[] {
			"[](choose from list below)",
            "[/Images/DropdownKeyValuePairs/Expedited.png]Expedited",
            "[/Images/DropdownKeyValuePairs/Standard.png]Standard",
            "[/Images/DropdownKeyValuePairs/Free.png]Free"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
