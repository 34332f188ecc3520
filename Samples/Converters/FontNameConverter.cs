/*
 * Lists ten font family names as the fixed standard values of a font string property, handed over
 * in the order written here.
 */
using System.ComponentModel;

namespace Samples.Converters
{
	public class FontNameConverter : FontStringConverter
	{
		private static string[] names = new string[] {
			"Arial",
			"Arial Black",
			"Avant Garde",
			"Bookman",
			"Garamond",
			"Georgia",
			"Impact",
			"Palatino",
			"Times New Roman",
			"Verdana"
		};

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(names);
		}
	}
}
