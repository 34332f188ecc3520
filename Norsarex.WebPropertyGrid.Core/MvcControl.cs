/*
 * Holds the common appearance, layout and accessibility settings of a rendered control as simple
 * fields with attribute metadata, plus a per-instance ViewState dictionary. Colours start as
 * Color.Empty and strings as empty text, meaning not set. StyleBuilder.AddColor skips Color.Empty,
 * so an unset colour produces no CSS there. Only AccessKey validates its input. URL resolution
 * returns the URL unchanged, and ClientID reads the same field as ID.
 */
namespace Norsarex.WebPropertyGrid.Core
{

   using System.Drawing;
   using System.Collections.Generic;
   using System.ComponentModel;

   internal class MvcControl
   {
      /// <summary>
      /// Returns the URL unchanged; "~/img/a.gif" stays "~/img/a.gif" and no application path is
      /// mapped. ResolveClientUrl below does the same.
      /// </summary>
      internal string ResolveUrl(string url)
      {
         return url;
      }
      internal string ResolveClientUrl(string url)
      {
         return url;
      }
      /// <summary>
      /// Each instance owns its own dictionary. The property returns the reference, so callers add
      /// and remove entries on it directly.
      /// </summary>
      private Dictionary<string, object> _viewState = new Dictionary<string, object>();
      internal Dictionary<string, object> ViewState
      {
         get
         {
            return this._viewState;
         } //ViewState
      }
      private string _accessKey = string.Empty;
      private Color _backColor = Color.Empty;
      private Color _borderColor = Color.Empty;
      /// <summary>
      /// Has no initializer, so it starts at the enum's zero value.
      /// </summary>
      private MvcBorderStyle _borderStyle;
      private string _borderWidth = string.Empty;
      /// <summary>
      /// Enabled is the only setting that starts true, matching its DefaultValue(true).
      /// </summary>
      private bool _enabled = true;
      private Color _foreColor = Color.Empty;
      /// <summary>
      /// One FontInfo per control, created with the control and never replaced, because Font has no
      /// setter.
      /// </summary>
      private FontInfo _font = new FontInfo();
      private string _height = string.Empty;
      private string _id = string.Empty;
      private short _tabIndex = 0;
      private string _toolTip = string.Empty;
      private string _width = string.Empty;
      /// <summary>
      /// Returns the same field as ID, so setting ID changes ClientID as well.
      /// </summary>
      internal string ClientID
      {
         get
         {
            return this._id;
         }
      }
      [Category("Accessibility")]
      [DefaultValue("")]
      [Description("Gets or sets the keyboard shortcut key for setting focus to the Mvc control.")]
      public virtual string AccessKey
      {
         get
         {
            return this._accessKey;
         }
         set
         {
            // Allows at most one character: "" and "k" are stored and null is stored as null. "ab"
            // throws ArgumentOutOfRangeException and leaves the previous key in place.
            if (value != null && value.Length > 1)
            {
               throw new System.ArgumentOutOfRangeException("value", "AccessKey too long, cannot be more than one character.");
            }
            this._accessKey = value;
         }
      }
      [Category("Appearance")]
      [DefaultValue(typeof(Color), "")]
      [Description("Gets or sets the background color of the Mvc control.")]
      public virtual Color BackColor
      {
         get
         {
            return this._backColor;
         }
         set
         {
            this._backColor = value;
         }
      }
      [Category("Appearance")]
      [DefaultValue(typeof(Color), "")]
      [Description("Gets or sets the border color of the Mvc control.")]
      public virtual Color BorderColor
      {
         get
         {
            return this._borderColor;
         }
         set
         {
            this._borderColor = value;
         }
      }
      [Category("Appearance")]
      [DefaultValue(MvcBorderStyle.NotSet)]
      [Description("Gets or sets the border style of the Mvc control.")]
      public virtual MvcBorderStyle BorderStyle
      {
         get
         {
            return this._borderStyle;
         }
         set
         {
            this._borderStyle = value;
         }
      }
      [Category("Appearance")]
      [DefaultValue("")]
      [Description("Gets or sets the border width of the Mvc control.")]
      public virtual string BorderWidth
      {
         get
         {
            return this._borderWidth;
         }
         set
         {
            this._borderWidth = value;
         }
      }
      [Category("Behavior")]
      [DefaultValue(true)]
      [Description("Gets or sets a value indicating whether the Mvc control is enabled.")]
      public virtual bool Enabled
      {
         get
         {
            return this._enabled;
         }
         set
         {
            this._enabled = value;
         }
      }
      [Category("Appearance")]
      [DefaultValue(typeof(Color), "")]
      [Description("Gets or sets the text color of the Mvc control.")]
      public virtual Color ForeColor
      {
         get
         {
            return this._foreColor;
         }
         set
         {
            this._foreColor = value;
         }
      }
      /// <summary>
      /// Callers change the font by setting properties on the returned object, as FontBuilder does.
      /// </summary>
      [Category("Appearance")]
      [Description("Gets font information of the Mvc control.")]
      public virtual FontInfo Font
      {
         get
         {
            return this._font;
         }
      }
      /// <summary>
      /// Height and Width are raw text such as "200px" or "50%"; no unit is checked or added.
      /// </summary>
      [Category("Layout")]
      [DefaultValue("")]
      [Description("Gets or sets the height of the Web server control.")]
      public virtual string Height
      {
         get
         {
            return this._height;
         }
         set
         {
            this._height = value;
         }
      }
      [Category("Misc")]
      [DefaultValue("")]
      [Description("Gets or sets the identifier for the control.")]
      public virtual string ID
      {
         get => this._id;
         set
         {
            this._id = value;
         }
      }
      /// <summary>
      /// Stored as a short, so the range is -32768 to 32767.
      /// </summary>
      [Category("Accessibility")]
      [DefaultValue((short)0)]
      [Description("Gets or sets the tab index of the Mvc control.")]
      public virtual short TabIndex
      {
         get
         {
            return this._tabIndex;
         }
         set
         {
            this._tabIndex = value;
         }
      }
      [Category("Behavior")]
      [DefaultValue("")]
      [Description("Gets or sets the tool tip for the Mvc control.")]
      public virtual string ToolTip
      {
         get
         {
            return this._toolTip;
         }
         set
         {
            this._toolTip = value;
         }
      }
      [Category("Layout")]
      [DefaultValue("")]
      [Description("Gets or sets the width of the Web server control.")]
      public virtual string Width
      {
         get
         {
            return this._width;
         }
         set
         {
            this._width = value;
         }
      }
   }
}
