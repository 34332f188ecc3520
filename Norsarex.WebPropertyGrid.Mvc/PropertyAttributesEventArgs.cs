namespace Norsarex.WebPropertyGrid.Mvc
{
    /// <summary>
    /// Event arguments to allow you to specify specific attributes for a property in a grid
    /// </summary>
    public class PropertyAttributesEventArgs : PropertyEventArgs
    {
        /// <summary>
        /// Plain storage for the attributes a handler may override. Nothing here validates or
        /// defaults them, so the booleans start false and the strings start null.
        /// </summary>
        private string displayName;
        private bool browsable;
        private bool readOnly;
        private bool designTimeOnly;
        private PickerStyle pickerStyle;
        private string description;
        private string helpLink;

        /// <summary>
        /// PropertyEntry always stores this value in packaged form, so a handler that assigns
        /// it directly skips that packaging.
        /// </summary>
        public string DisplayName { get { return displayName; } set { displayName = value; } }

        public bool IsBrowsable { get { return browsable; } set { browsable = value; } }

        public bool IsReadOnly { get { return readOnly; } set { readOnly = value; } }

        public bool DesignTimeOnly { get { return designTimeOnly; } set { designTimeOnly = value; } }

        /// <summary>
        /// PickerStyle.None is used when the property carries no CustomPickerAttribute.
        /// </summary>
        public PickerStyle PickerStyle { get { return pickerStyle; } set { pickerStyle = value; } }

        public string Description { get { return description; } set { description = value; } }

        public string HelpLink { get { return helpLink; } set { helpLink = value; } }

        #region constructors
        /// <summary>
        /// Default constructor for PropertyAttributesEventArgs
        /// </summary>
        public PropertyAttributesEventArgs()
        {
        }
        #endregion constructors
    }
}
