using System.Text;

namespace Norsarex.WebPropertyGrid.Mvc
{
    /// <summary>
    /// Simple class to aggregate CSS style declarations.
    /// </summary>
    internal class StyleBuilder
    {
        internal const string Auto = "auto";
        internal const string BackgroundColor = "background-color";
        internal const string TextColor = "color";
        internal const string Display = "display";
        internal const string Inherit = "inherit";
        internal const string None = "none";
        internal const string Overflow = "overflow";
        internal const string OverflowX = "overflow-x";
        internal const string OverflowY = "overflow-y";
        internal const string StyleTag = "style";
        internal const string TextIndent = "text-indent";
        internal const string Visible = "visible";

        private StringBuilder sb;

        internal StyleBuilder()
        {
            this.Clear();
        }

        /// <summary> add a verbatim inline style declaration </summary>
        /// <param name="name"> name of the inline style </param>
        /// <param name="value"> value of the inline style </param>
        internal void Add(string name, string value)
        {
            // Name and value are appended without escaping. A semicolon or quote in either ends
            // the declaration early or breaks ToStyleAttribute's attribute.
            sb.Append(name);
            sb.Append(":");
            sb.Append(value);
            sb.Append(";");
        }

        /// <summary> 
        /// add a color style inline declaration 
        /// </summary>
        /// <param name="name"> name of the inline style </param>
        /// <param name="color"> .Net Framework color for the inline style </param>
        internal void AddColor(string name, System.Drawing.Color color)
        {
            // An empty color adds nothing, so no declaration appears rather than an invalid one.
            if (!color.IsEmpty)
            {
                // Named colors come out as names and others as hex, for example
                // Color.FromArgb(255,0,0) gives "#FF0000". Alpha is dropped.
                string value = System.Drawing.ColorTranslator.ToHtml(color);
                this.Add(name, value);
            }
        }

        /// <summary> add a point style inline declaration</summary>
        /// <param name="name"> name of the inline style </param>
        /// <param name="dim"> custom value for the inline style </param>
        internal void AddPixels(string name, int dim)
        {
            // The number is formatted with the current culture. For example, 12 gives "12px".
            string value = string.Format("{0}px", dim);
            this.Add(name, value);
        }

        /// <summary> write out the inline style declarations </summary>
        internal string ToStyleString()
        {
            string value = "";
            if (this.sb.Length > 0)
                value = sb.ToString();
            return value;
        }

        /// <summary> write out the style attribute of the declarations </summary>
        internal string ToStyleAttribute()
        {
            string result = "";

            string declarations = this.ToStyleString();
            // With no declarations the result is an empty string, so no empty style attribute is
            // emitted. Otherwise it begins with a space so it can follow a tag name directly.
            if (declarations.Length > 0)
                result = string.Format(" {0}=\"{1}\"", StyleTag, declarations);

            return result;
        }

        /// <summary> initialize / reset whole instance </summary>
        internal void Clear()
        {
            // Replacing the builder drops every earlier declaration. The constructor relies on
            // this to create sb.
            sb = new StringBuilder();
        }
    }
}
