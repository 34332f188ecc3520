using System.ComponentModel;
using Samples.Converters;

namespace Samples.Models
{
	/// <summary>
	/// A button whose look the grid edits; the ClientControlEditor page draws it.
	/// </summary>
	public class ButtonDetails
	{
		private string? text;
		private string? backColor;
		private string? foreColor;
		private string? borderColor;
		private string? borderWidth;
		private string? width;

		[Category("Misc"), Description("The text on the button.")]
		public string? Text
		{
			get { return text; }
			set { text = value; }
		}

		[Category("Appearance"), Description("The background color of the button."), TypeConverter(typeof(WebColorConverter))]
		public string? BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		[Category("Appearance"), Description("The color of the text."), TypeConverter(typeof(WebColorConverter))]
		public string? ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		[Category("Appearance"), Description("The border color of the button."), TypeConverter(typeof(WebColorConverter))]
		public string? BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		[Category("Appearance"), Description("The border width of the button."), TypeConverter(typeof(BorderWidthConverter))]
		public string? BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; }
		}

		/// <summary>
		/// No converter, so any text is kept as typed; the page expects a CSS length such as 120px.
		/// </summary>
		[Category("Layout"), Description("The width of the button, such as 120px.")]
		public string? Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Sample values for the GET page only. The POST binds onto new ButtonDetails(), whose
		/// properties all start null.
		/// </summary>
		public static ButtonDetails Create()
		{
			var result = new ButtonDetails()
			{
				Text = "Click me",
				BackColor = "#add8e6",
				ForeColor = "#000080",
				BorderColor = "#000080",
				BorderWidth = "2px",
				Width = "120px"
			};
			return result;
		}
	}
}
