using System.ComponentModel;

namespace Samples.Converters
{
	/// <summary>
	/// Its base is not exclusive, so these sizes are only suggestions and any other size may be
	/// typed.
	/// </summary>
	public class FontSizeConverter : FontStringConverter
	{
		/// <summary>
		/// Offers common font sizes in points.
		/// </summary>
		private static string[] sizes = new string[] {
			"8pt",
			"10pt",
			"12pt",
			"14pt",
			"18pt",
			"24pt"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
		{
			return new StandardValuesCollection(sizes);
		}
	}
}
