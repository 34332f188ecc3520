/*
 * Provides four memory sizes; GetValues returns the same shared array each call.
 */
namespace Samples.Converters
{
	public class MemoryConverter : BaseConverter
	{
		public static readonly string[] Memories = new string[] { "4 GB", "8 GB", "12 GB", "16 GB" };
		public override string[] GetValues()
		{
			return Memories;
		}
	}
}
