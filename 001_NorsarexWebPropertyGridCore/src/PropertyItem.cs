namespace Norsarex.WebPropertyGrid.Core
{
	using System;
	using System.ComponentModel;
	
   /// <summary>
   /// Represents a property item.
   /// </summary>
   internal class PropertyItem : PropertyAttributesEventArgs
   {
      private PropertyDescriptor _propertyDescriptor;
      private object _defaultValue;
      private bool _error;
      private bool _hasChanged;
      private string _controlType;
      private string _skin;
      private bool _readOnly;
      private bool _visible;
      private bool _multiLine;
      private bool _customData;
      private PropertyItemCollection _childItems;

      /// <summary>
      /// True only for the descriptor whose name matches this fixed string, used to single out one
      /// property by name.
      /// </summary>
      internal bool IsTabProperty
      {
         get
         {
            return (this._propertyDescriptor.Name == "OxED8");
         } //IsTabProperty
      }

      internal bool IsBrowserProperty
      {
         get
         {
            return (this._propertyDescriptor.Name == "OxB52");
         } //IsBrowserProperty
      }

      /// <summary>
      /// Gets the PropertyDescriptor for this property.
      /// </summary>
      /// <remarks>
      /// The <see cref="Descriptor"/> property gets the PropertyDescriptor for this property.
      /// </remarks>
      internal PropertyDescriptor Descriptor
      {
         get
         {
            return this._propertyDescriptor;
         } //Descriptor
      }

      /// <summary>
      /// Gets or sets the default value of the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="DefaultValue"/> property gets or sets the default value of the property.
      /// </remarks>
      internal object DefaultValue
      {
         get
         {
            return this._defaultValue;
         } //DefaultValue

         set
         {
            this._defaultValue = value;
         } //DefaultValue
      }

      /// <summary>
      /// Gets or sets whether the property has an error.
      /// </summary>
      /// <remarks>
      /// The <see cref="HasError"/> property gets or sets whether the property has an error.
      /// </remarks>
      internal bool HasError
      {
         get
         {
            return _error;
         } //HasError

         set
         {
            _error = value;
         } //HasError
      }

      /// <summary>
      /// Gets or sets whether the property value has been changed.
      /// </summary>
      /// <remarks>
      /// The <see cref="HasChanged"/> property gets or sets whether the property value has been changed.
      /// </remarks>
      internal bool HasChanged
      {
         get
         {
            return _hasChanged;
         } //HasChanged

         set
         {
            _hasChanged = value;
         } //HasChanged
      }

      /// <summary>
      /// Gets or sets the control type for the property.
      /// </summary>
      internal string ControlType
      {
         get
         {
            return _controlType;
         } //ControlType

         set
         {
            _controlType = value;
         } //ControlType
      }

      /// <summary>
      /// Gets or sets the skin for the property.
      /// </summary>
      internal string Skin
      {
         get
         {
            return _skin;
         } //Skin

         set
         {
            _skin = value;
         } //Skin
      }

      /// <summary>
      /// Gets or sets the read-only flag of the property item.
      /// </summary>
      internal bool ReadOnly
      {
         get
         {
            return _readOnly;
         } //ReadOnly

         set
         {
            _readOnly = value;
         } //ReadOnly
      }

      /// <summary>
      /// Gets or sets the visible flag of the property item.
      /// </summary>
      internal bool Visible
      {
         get
         {
            return _visible;
         } //Visible

         set
         {
            _visible = value;
         } //Visible
      }

      /// <summary>
      /// Gets or sets the multi-line flag of the property item.
      /// </summary>
      internal bool MultiLine
      {
         get
         {
            return _multiLine;
         } //MultiLine

         set
         {
            _multiLine = value;
         } //MultiLine
      }

      /// <summary>
      /// Gets whether custom data was used to create this property item.
      /// </summary>
      /// <remarks>
      /// The <see cref="CustomData"/> property gets or sets whether custom data was used to create this property item.
      /// </remarks>
      internal bool CustomData
      {
         get
         {
            return _customData;
         } //CustomData

         set
         {
            _customData = value;
         } //CustomData
      }

      /// <summary>
      /// Gets or sets the child property items for this property item.
      /// </summary>
      /// <remarks>
      /// The <see cref="ChildItems"/> property gets or sets the child property items for this property item.
      /// </remarks>
      internal PropertyItemCollection ChildItems
      {
         get
         {
            return _childItems;
         } //ChildItems

         set
         {
            _childItems = value;
         } //ChildItems
      }

      /// <summary>
      /// Creates an instance of the PropertyItem class.
      /// </summary>
      /// <param name="property">PropertyDescriptor for this property.</param>
      /// <param name="objectType">Class Type for this property.</param>
      /// <param name="name">Name of the Property</param>
      /// <param name="displayName">Display name of the Property</param>
      /// <remarks>
      /// The <see cref="PropertyItem"/> class constructor.
      /// </remarks>
      internal PropertyItem(PropertyDescriptor property, Type objectType, string name, string displayName)
      {
         this.type = objectType;
         this.name = name;
         // Display name is passed through WebPropertyBridge.EvalText before it is stored, while
         // Description is taken from the descriptor as is.
         this.DisplayName = WebPropertyBridge.EvalText(displayName);
         // The event-args flags start from the descriptor's metadata so that
         // OverridePropertyAttributes handlers see, and may change, the attribute values.
         this.IsBrowsable = property.IsBrowsable;
         this.IsReadOnly = property.IsReadOnly;
         this.DesignTimeOnly = property.DesignTimeOnly;
         this.PickerStyle = PropertyPickerStyle(property);
         this.Description = property.Description;
         this.HelpLink = PropertyHelpLink(property);
         this._propertyDescriptor = property;
         this._defaultValue = PropertyDefaultValue(property);
         this._error = false;
         this._hasChanged = false;
         this._controlType = null;
         this._skin = "";
         this._readOnly = false;
         // Grid state flags such as visibility and read-only start false and are separate from the
         // descriptor's IsBrowsable and IsReadOnly copies above.
         this._visible = false;
         this._multiLine = false;
         this._customData = false;
         this._childItems = null;
      } //PropertyItem

      private PickerStyle PropertyPickerStyle(PropertyDescriptor property)
      {
         PickerStyle value = PickerStyle.None;
         // The attribute indexer returns null when the attribute is absent, so missing attributes
         // leave the default.
         CustomPickerAttribute propertyAttribute = property.Attributes[typeof(CustomPickerAttribute)] as CustomPickerAttribute;
         if (propertyAttribute != null)
         {
            value = propertyAttribute.PickerStyle;
         }
         return value;
      }

      private string PropertyHelpLink(PropertyDescriptor property)
      {
         string value = null;
         HelpLinkAttribute propertyAttribute = property.Attributes[typeof(HelpLinkAttribute)] as HelpLinkAttribute;
         if (propertyAttribute != null)
         {
            value = propertyAttribute.HelpLink;
         }
         return value;
      }

      private object PropertyDefaultValue(PropertyDescriptor property)
      {
         object value = null;
         // Null both when there is no DefaultValueAttribute and when the attribute holds null, so
         // the two cannot be told apart here.
         DefaultValueAttribute propertyAttribute = property.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
         if (propertyAttribute != null)
         {
            value = propertyAttribute.Value;
         }
         return value;
      }
   }
}
