/*
 * Provides three hard drive sizes as this converter's fixed value list.
 */
namespace Samples.Converters
{
	public class HardDriveConverter : BaseConverter
	{
		public static readonly string[] HardDrives = new string[] { "1 TB", "2 TB", "4 TB" };
		public override string[] GetValues()
		{
			return HardDrives;
		}
	}
}
