/*
 * Supplies payment-method choices as "[key]text" entries; the Type constant labels this column in
 * the dropdown lookup table.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class PaymentMethodConverter : KeyValueConverter
	{
		internal const string Name = "Payment method";
		internal const string Type = "KeyValueConverter";
		internal const string Description = "How you will be paying for the product.";

		/// <summary>
		/// Keys run PM101 to PM107; the first entry's empty brackets give an empty key, so parsing
		/// "[]x" takes a zero-length substring and leaves x.
		/// </summary>
		internal static readonly string[] Values = new string[] {
			"[](choose from list below)",
			"[PM101]American Express",
			"[PM102]Diners Club",
			"[PM103]Discover",
			"[PM104]MasterCard",
			"[PM105]Visa",
			"[PM106]Bank check",
			"[PM107]Gift card"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
