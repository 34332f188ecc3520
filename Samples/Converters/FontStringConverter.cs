namespace Samples.Converters
{
	/// <summary>
	/// The suggested-values converter of the font's text properties.
	/// </summary>
	public class FontStringConverter : WebStringConverter
	{
	}
}
