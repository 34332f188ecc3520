/*
 * Provides four operating system names, returning the shared static array itself from GetValues.
 */
namespace Samples.Converters
{
	public class OperatingSystemConverter : BaseConverter
	{
		public static readonly string[] OperatingSystems = new string[] { "Windows 7", "Windows 7 Pro", "Windows 8", "Windows 8.1" };
		public override string[] GetValues()
		{
			return OperatingSystems;
		}
	}
}
