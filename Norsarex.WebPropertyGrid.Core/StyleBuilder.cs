/*
 * Accumulates inline CSS declarations as "name:value;" text in call order, then returns them
 * either as a bare style string or as a complete style attribute.
 */
namespace Norsarex.WebPropertyGrid.Core
{
	using System.Text;

	internal class StyleBuilder
	{
      private StringBuilder _style;

		internal const string Auto = "auto";
		internal const string BackgroundColor = "background-color";
		internal const string TextColor = "color";
		internal const string Display = "display";
		internal const string Inherit = "inherit";
		internal const string None = "none";
		internal const string Overflow = "overflow";
		internal const string OverflowX = "overflow-x";
		internal const string OverflowY = "overflow-y";
		internal const string StyleAttribute = "style";
		internal const string TextIndent = "text-indent";
		internal const string Visible = "visible";

      internal StyleBuilder()
		{
			this.Clear();
		} //StyleBuilder

      /// <summary>
      /// Nothing is deduplicated: adding "display" twice appends both declarations, and in CSS the
      /// later one wins.
      /// </summary>
      internal void Add(string name, string value)
		{
			this._style.Append(name);
			this._style.Append(":");
			this._style.Append(value);
			this._style.Append(";");
		} //Add

		internal void AddColor(string name, System.Drawing.Color color)
		{
			// Color.Empty adds nothing. Otherwise ColorTranslator.ToHtml gives a name such as
			// "Red" for named colours, or "#RRGGBB" text.
			if (!color.IsEmpty)
			{
            string value = System.Drawing.ColorTranslator.ToHtml(color);
				this.Add(name, value);
			}
		} //AddColor

		internal void AddPixels(string name, int pixels)
		{
			string value = string.Format("{0}px", pixels);
			this.Add(name, value);
		} //AddPixels

		internal string ToStyleString()
		{
			string result = "";
			if (this._style.Length > 0)
			{
				result = this._style.ToString();
			}
			return result;
		} //ToStyleString

      internal string ToStyleAttribute()
		{
			string result = "";
         string style = this.ToStyleString();
         if (style.Length > 0)
			{
            // After Add("display","none") and AddPixels("text-indent",16) this returns `
            // style="display:none;text-indent:16px;"` with a leading space, ready to follow a tag
            // name. With nothing added it returns "".
            result = string.Format(" {0}=\"{1}\"", StyleAttribute, style);
			}
			return result;
		} //ToStyleAttribute

		/// <summary>
		/// Replaces the builder with a new one; the constructor calls this to create the first
		/// builder.
		/// </summary>
		internal void Clear()
		{
			this._style = new StringBuilder();
		} //Clear
	} //StyleBuilder
}
