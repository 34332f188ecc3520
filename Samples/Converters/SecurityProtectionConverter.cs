/*
 * Provides four security protection names, returning the shared static array from GetValues.
 */
namespace Samples.Converters
{
	public class SecurityProtectionConverter : BaseConverter
	{
		public static readonly string[] SecurityProtections = new string[] { "Avast", "Microsoft", "ESET", "Symantec" };
		public override string[] GetValues()
		{
			return SecurityProtections;
		}
	}
}
