using Samples.Converters;
using System.ComponentModel;

namespace Samples.Models
{
    /// <summary>
    /// Font details.
    /// </summary>
    public class FontDetails
    {
        #region fields

        /// <summary>
        /// There is no Create here. A new instance has every style flag off, and Name and Size
        /// null.
        /// </summary>
        private bool bold;
        private bool italic;
        private string name;
        private bool overline;
        private string size;
        private bool strikeout;
        private bool underline;

        #endregion


        #region instance methods

        /// <summary>
        /// Whether the font is bold.
        /// </summary>
        [Description("Whether the font is bold.")]
        public bool Bold
        {
            get
            {
                return this.bold;
            }
            // The style flags are independent. Nothing stops Bold, Italic, Overline, Strikeout and
            // Underline being true at once.
            set
            {
                this.bold = value;
            }
        }


        /// <summary>
        /// Whether the font is italic.
        /// </summary>
        [Description("Whether the font is italic.")]
        public bool Italic
        {
            get
            {
                return this.italic;
            }
            set
            {
                this.italic = value;
            }
        }


        /// <summary>
        /// The preferred font to be used to render the control.
        /// </summary>
        [Description("The preferred font to be used to render the control.")]
        [TypeConverter(typeof(FontNameConverter))]
        public string Name
        {
            get
            {
                return this.name;
            }
            // Any string is stored. It is not checked against the FontNameConverter entries.
            set
            {
                this.name = value;
            }
        }


        /// <summary>
        /// Whether the font contains an overline.
        /// </summary>
        [Description("Whether the font contains an overline.")]
        public bool Overline
        {
            get
            {
                return this.overline;
            }
            set
            {
                this.overline = value;
            }
        }


        /// <summary>
        /// The size of the font.
        /// </summary>
        [Description("The size of the font.")]
        [TypeConverter(typeof(FontSizeConverter))]
        public string Size
        {
            // Size is text, not a number, so any string is kept as given and no unit or range is
            // enforced.
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }


        /// <summary>
        /// Whether the font has a strike through it.
        /// </summary>
        [Description("Whether the font has a strike through it.")]
        public bool Strikeout
        {
            get
            {
                return this.strikeout;
            }
            set
            {
                this.strikeout = value;
            }
        }


        /// <summary>
        /// Whether the font is underlined.
        /// </summary>
        [Description("Whether the font is underlined.")]
        public bool Underline
        {
            get
            {
                return this.underline;
            }
            set
            {
                this.underline = value;
            }
        }

        #endregion
    }
}
