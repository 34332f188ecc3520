/*
 * Holds font settings as plain fields behind virtual properties, with no validation and no change
 * notification, so every setter simply overwrites the stored value. The Category, DefaultValue and
 * Description attributes are System.ComponentModel metadata. PropertyEntry copies a property's
 * DefaultValueAttribute into its DefaultValue, and each DefaultValue declared here matches its
 * field's starting value.
 */
namespace Norsarex.WebPropertyGrid.Core
{
   using System.ComponentModel;

   /// <summary>
   /// <para>Provides methods for dealing with fonts, including the assignment of font families and font height.</para>
   /// </summary>
   /// <remarks>This class allows you to specify a font name and font size. Multiple fonts can be specified as a fallback mechanism such as Arial, Helvetica, sans-serif.</remarks>
   internal class FontInfo
   {
      /// <summary>
      /// Each boolean field starts false, matching its DefaultValue(false) attribute.
      /// </summary>
      private bool _bold;
      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("Indicates whether the text is bold.")]
      public virtual bool Bold
      {
         get
         {
            return this._bold;
         }
         set
         {
            this._bold = value;
         }
      }
      private bool _italic;
      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("Indicates whether the text is italic.")]
      public virtual bool Italic
      {
         get
         {
            return this._italic;
         }
         set
         {
            this._italic = value;
         }
      }
      /// <summary>
      /// Starts as an array holding one empty string, not as an empty array. Names has no
      /// DefaultValue attribute, so PropertyEntry leaves DefaultValue null for it.
      /// </summary>
      private string[] _names = new[] { string.Empty };
      [Category("Appearance")]
      [Description("Indicates the names for the font.")]
      public virtual string[] Names
      {
         get
         {
            return this._names;
         }
         // The setter accepts null and keeps the caller's array reference.
         set
         {
            this._names = value;
         }
      }
      private bool _overline;
      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("Indicates whether the text is overline.")]
      public virtual bool Overline
      {
         get
         {
            return this._overline;
         }
         set
         {
            this._overline = value;
         }
      }
      /// <summary>
      /// Starts empty, matching DefaultValue(""); the text is never parsed here.
      /// </summary>
      private string _size = string.Empty;
      [Category("Appearance")]
      [DefaultValue("")]
      [Description("Indicates the font size.")]
      public virtual string Size
      {
         get
         {
            return this._size;
         }
         set
         {
            this._size = value;
         }
      }
      private bool _strikeout;
      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("Indicates whether the text is strike out.")]
      public virtual bool Strikeout
      {
         get
         {
            return this._strikeout;
         }
         set
         {
            this._strikeout = value;
         }
      }
      private bool _underline;
      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("Indicates whether the text is underlined.")]
      public virtual bool Underline
      {
         get
         {
            return this._underline;
         }
         set
         {
            this._underline = value;
         }
      }
   }
}
