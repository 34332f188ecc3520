/*
 * Supplies product choices as "[key]text" entries; its Values array forms the first column of the
 * dropdown lookup table.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class ProductConverter : KeyValueConverter
	{
		internal const string Name = "Product";
		internal const string Type = "KeyValueConverter";
		internal const string Description = "The name of the product.";

		/// <summary>
		/// For "[P105]Laptop" the ']' sits at index 5, so the key is Substring(1, 4) = "P105" and
		/// the text is "Laptop"; the first entry yields an empty key.
		/// </summary>
		internal static readonly string[] Values = new string[] {
			"[](choose from list below)",
			"[P101]Camcorder",
			"[P102]Cell phone",
			"[P103]Digital camera",
			"[P104]Ear buds",
			"[P105]Laptop",
			"[P106]MP3 player",
			"[P107]Tablet",
			"[P108]Television",
			"[P109]Watch"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
