/*
 * Holds the style, layout and accessibility settings of a control as plain fields with no
 * rendering of its own. The Category, DefaultValue and Description attributes are there for
 * component-model tools such as property grids, which can group the members, describe them and
 * tell a changed value from its default. Most setters store what they are given without checks.
 * AccessKey is the exception: it rejects longer input. ClientID reads the same field as ID, and
 * ViewState is a per-instance dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Norsarex.WebPropertyGrid.Mvc
{
    internal class MvcControl 
    {
        /// <summary>
        /// Returns the url unchanged, so relative paths and "~" prefixes come back exactly as
        /// passed in.
        /// </summary>
        internal string ResolveUrl(string url)
        {
            return url;
        }

        /// <summary>
        /// Also an identity mapping: the client url is the same string that was passed in.
        /// </summary>
        internal string ResolveClientUrl(string url)
        {
            return url;
        }

        /// <summary>
        /// Created with each instance and kept only in memory for that object's lifetime.
        /// </summary>
        private Dictionary<string, object> viewState = new Dictionary<string, object>();

        internal Dictionary<string, object> ViewState
        {
            get
            {
                return viewState;
            }
        }

        /// <summary>
        /// Reads the backing field of ID, so setting ID to "grid1" makes ClientID return "grid1" as
        /// well.
        /// </summary>
        internal string ClientID
        {
            get
            {
                return id;
            }
        }

        private string accessKey = string.Empty;

        [Category("Accessibility"), DefaultValue(""), Description("Gets or sets the keyboard shortcut key for setting focus to the Mvc control.")]
        public virtual string AccessKey
        {
            get
            {
                return accessKey;
            }
            set
            {
                // Null, empty and single-character strings pass. For example, "ab" throws and
                // leaves the stored key unchanged.
                if ((value != null) && (value.Length > 1))
                {
                    throw new ArgumentOutOfRangeException("value", "AccessKey too long, cannot be more than one character.");
                }
                accessKey = value;
            }
        }

        /// <summary>
        /// Color.Empty marks "not set", which matches the DefaultValue of an empty string on the
        /// property.
        /// </summary>
        private Color backColor = Color.Empty;

        [Description("Gets or sets the background color of the Mvc control."), Category("Appearance"), DefaultValue(typeof(Color), "")]
        public virtual Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        private Color borderColor = Color.Empty;

        [Category("Appearance"), Description("Gets or sets the border color of the Mvc control."), DefaultValue(typeof(Color), "")]
        public virtual Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }

        /// <summary>
        /// Starts at the enum's default value until a caller sets it.
        /// </summary>
        private MvcBorderStyle borderStyle;

        [DefaultValue(MvcBorderStyle.NotSet), Description("Gets or sets the border style of the Mvc control."), Category("Appearance")]
        public virtual MvcBorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
            }
        }

        /// <summary>
        /// Kept as free text such as "1px". The value is stored without parsing or unit checks.
        /// </summary>
        private string borderWidth = String.Empty;

        [Description("Gets or sets the border width of the Mvc control."), Category("Appearance"), DefaultValue("")]
        public virtual string BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
            }
        }

        private bool enabled = true;

        [Description("Gets or sets a value indicating whether the Mvc control is enabled."), Category("Behavior"), DefaultValue(true)]
        public virtual bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        private Color foreColor = Color.Empty;

        [Description("Gets or sets the text color of the Mvc control."), Category("Appearance"), DefaultValue(typeof(Color), "")]
        public virtual Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                foreColor = value;
            }
        }

        /// <summary>
        /// One font object per control, created up front.
        /// </summary>
        private MvcFont font = new MvcFont();

        /// <summary>
        /// The property has no setter, so callers change font settings through the members of the
        /// returned object rather than by replacing it.
        /// </summary>
        [Description("Gets font information of the Mvc control."), Category("Appearance")]
        public virtual MvcFont Font
        {
            get
            {
                return font;
            }
        }

        /// <summary>
        /// Like Width, this is a raw string, and an empty string means no height is set.
        /// </summary>
        private string height = string.Empty;

        [Description("Gets or sets the height of the Web server control."), Category("Layout"), DefaultValue("")]
        public virtual string Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        private string id = string.Empty;

        [Description("Gets or sets the identifier for the control."), DefaultValue(""), Category("Misc")]
        public virtual string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Starts at 0, which matches the DefaultValue of "0" given as a short.
        /// </summary>
        private short tabIndex;

        [Description("Gets or sets the tab index of the Mvc control."), Category("Accessibility"), DefaultValue(typeof(short), "0")]
        public virtual short TabIndex
        {
            get
            {
                return tabIndex;
            }
            set
            {
                tabIndex = value;
            }
        }

        private string toolTip = string.Empty;

        [Description("Gets or sets the tool tip for the Mvc control."), Category("Behavior"), DefaultValue("")]
        public virtual string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
            }
        }

        private string width = string.Empty;

        [Description("Gets or sets the width of the Web server control."), Category("Layout"), DefaultValue("")]
        public virtual string Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
    }
}
