/*
 * Provides two optical drive options, returning the shared static array from GetValues.
 */
namespace Samples.Converters
{
	public class OpticalDriveConverter : BaseConverter
	{
		public static readonly string[] OpticalDrives = new string[] { "CD/DVD Burner", "Blu-Ray Disc" };
		public override string[] GetValues()
		{
			return OpticalDrives;
		}
	}
}
