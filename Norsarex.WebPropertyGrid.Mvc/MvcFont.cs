using System;
using System.Xml.Serialization;
using System.ComponentModel;

using System.Drawing;

namespace Norsarex.WebPropertyGrid.Mvc {
	/// <summary>
	/// font settings shown in the designer
	/// </summary>
	internal class MvcFont
	{
		#region private fields
		private bool bold = false;
		private bool italic = false;
		private string size = String.Empty;
		/// <summary>
		/// Starts as one empty name rather than an empty array, so a consumer sees one blank entry.
		/// </summary>
		private string[] names = new string[] { String.Empty };
		private bool strike_out = false;
		private bool underline = false;
		private bool overline = false;
		#endregion private fields

		#region properties
		/// <summary> Font Style.Bold </summary>
		[Category("Appearance"), DefaultValue(false), Description("Indicates whether the text is bold.")]
		public virtual bool Bold
		{
			get { return bold; }
			set { bold = value; }
		}
		/// <summary> Font Style.Italic </summary>
		[Category("Appearance"), DefaultValue(false), Description("Indicates whether the text is italic.")]
		public virtual bool Italic
		{
			get { return italic; }
			set { italic = value; }
		}
		/// <summary> Font.Name </summary>
		[Category("Appearance"), Description("Indicates the names for the font.")]
		public virtual string[] Names
		{
			// Returns the stored array itself, so a caller that changes an element changes this
			// font. There is no DefaultValue attribute here, so designers treat it as always set.
			get { return names; }
			set { names = value; }
		}
		/// <summary> Font Style.Overline </summary>
		[Category("Appearance"), DefaultValue(false), Description("Indicates whether the text is overline.")]
		public virtual bool Overline
		{
			get { return overline; }
			set { overline = value; }
		}
		/// <summary> Font.Size </summary>
		[Category("Appearance"), DefaultValue(""), Description("Indicates the font size.")]
		public virtual string Size
		{
			// A string, not a unit, so any text is accepted and passed on unchecked. The
			// DefaultValue of "" matches the field's initial value.
			get { return size; }
			set { size = value; }
		}
		/// <summary> Font Style.Strikeout </summary>
		[Category("Appearance"), DefaultValue(false), Description("Indicates whether the text is strike out.")]
		public virtual bool Strikeout
		{
			get { return strike_out; }
			set { strike_out = value; }
		}
		/// <summary> Font Style.Underline </summary>
		[Category("Appearance"), DefaultValue(false), Description("Indicates whether the text is underlined.")]
		public virtual bool Underline
		{
			get { return underline; }
			set { underline = value; }
		}
		#endregion properties
	}
}
