using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// string converter offering an exclusive list of standard values
	/// </summary>
	[ComVisible(false)]
	public class KeyValueConverter : StringConverter
	{
		/// <summary>
		/// Both overrides return true, which makes the list exclusive: editors offer only the
		/// standard values and no free text.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// The standard values themselves come from a derived converter, because none are supplied
		/// here.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}

	/// <summary>
	/// converter for image values
	/// </summary>
	[ComVisible(false)]
	public class ImageValueConverter : KeyValueConverter
	{
	}

	/// <summary>
	/// converter for colour values
	/// </summary>
	[ComVisible(false)]
	public class ColorValueConverter : KeyValueConverter
	{
	}
}
