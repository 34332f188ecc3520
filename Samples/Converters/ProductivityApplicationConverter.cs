/*
 * Provides three productivity application names; GetValues returns the same shared static array on
 * every call.
 */
namespace Samples.Converters
{
	public class ProductivityApplicationConverter : BaseConverter
	{
		public static readonly string[] ProductivityApplications = new string[] { "Office Trial", "Office 365 Home Premium", "Office Professional 2013" };
		public override string[] GetValues()
		{
			return ProductivityApplications;
		}
	}
}
