/*
 * Provides two video card vendor names as this converter's value list.
 */
namespace Samples.Converters
{
	public class VideoCardConverter : BaseConverter
	{
		public static readonly string[] VideoCards = new string[] { "NVIDIA", "Intel" };
		public override string[] GetValues()
		{
			return VideoCards;
		}
	}
}
