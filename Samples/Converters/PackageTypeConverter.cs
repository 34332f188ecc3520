/*
 * Supplies package-type choices as "[key]text" entries, where the bracketed code is the key and
 * the trailing words are the display text.
 */
using Norsarex.WebPropertyGrid.Core;
using System.ComponentModel;

namespace Samples.Converters
{
	public class PackageTypeConverter : KeyValueConverter
	{
		internal const string Name = "Package type";
		internal const string Type = "KeyValueConverter";
		internal const string Description = "How the product should be packaged.";

		/// <summary>
		/// Keys must not contain ']', because the lookup table takes everything before the first
		/// ']' as the key.
		/// </summary>
		internal static readonly string[] Values = new string[] {
			"[](choose from list below)",
			"[PT101]Regular",
			"[PT102]Gift wrap"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Values);
		}
	}
}
