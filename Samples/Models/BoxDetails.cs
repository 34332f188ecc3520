using System.ComponentModel;
using Samples.Converters;

namespace Samples.Models
{
	/// <summary>
	/// A box of text whose look the grid edits; BoxDetails_Results draws it.
	/// </summary>
	public class BoxDetails
	{
		private string? backColor;
		private string? borderColor;
		/// <summary>
		/// Starts as "None" rather than null, and BoxDetails_Results writes no border-style for
		/// that value.
		/// </summary>
		private string borderStyle = "None";
		private string? borderWidth;
		/// <summary>
		/// Created with the box, so the grid and BoxDetails_Results always find a font to read.
		/// </summary>
		private FontDetails font = new FontDetails();
		private string? foreColor;
		private string? padding;
		private string? text;

		[Category("Appearance"), Description("The background color of the box."), TypeConverter(typeof(WebColorConverter))]
		public string? BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		[Category("Appearance"), Description("The border color of the box."), TypeConverter(typeof(WebColorConverter))]
		public string? BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		[Category("Appearance"), Description("The border style of the box: None, Solid, Dotted, Dashed...")]
		public string BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}

		[Category("Appearance"), Description("The border width of the box."), TypeConverter(typeof(BorderWidthConverter))]
		public string? BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; }
		}

		/// <summary>
		/// Every box holds its own font, shown by the grid as child rows.
		/// </summary>
		[Category("Appearance"), Description("The font of the text."), TypeConverter(typeof(ExpandableObjectConverter))]
		public FontDetails Font
		{
			get { return font; }
		}

		[Category("Appearance"), Description("The color of the text."), TypeConverter(typeof(WebColorConverter))]
		public string? ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		[Category("Layout"), Description("The space between the border and the text."), TypeConverter(typeof(PaddingConverter))]
		public string? Padding
		{
			get { return padding; }
			set { padding = value; }
		}

		[Category("Misc"), Description("The text in the box.")]
		public string? Text
		{
			get { return text; }
			set { text = value; }
		}

		public static BoxDetails Create()
		{
			var result = new BoxDetails()
			{
				BackColor = "#ffffe0",
				BorderColor = "#000080",
				BorderStyle = "Solid",
				BorderWidth = "1px",
				ForeColor = "#000080",
				Padding = "10px",
				Text = "A box"
			};
			// Font has no setter, so its values are set after the initializer, on the object the
			// box created.
			result.Font.Name = "Arial";
			result.Font.Size = "12pt";
			return result;
		}
	}
}
