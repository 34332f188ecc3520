/*
 * Provides three processor names, returning the shared static array from GetValues.
 */
namespace Samples.Converters
{
	public class ProcessorConverter : BaseConverter
	{
		public static readonly string[] Processors = new string[] { "Intel Core i3", "Intel Core i5", "Intel Core i7" };
		public override string[] GetValues()
		{
			return Processors;
		}
	}
}
