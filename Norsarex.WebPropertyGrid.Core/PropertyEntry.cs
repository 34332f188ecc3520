namespace Norsarex.WebPropertyGrid.Core
{
	using System;
	using System.ComponentModel;
	
   /// <summary>
   /// Represents a property entry.
   /// </summary>
   internal class PropertyEntry : PropertyAttributesEventArgs
   {
      private PropertyDescriptor _propertyDescriptor;
      private object _defaultValue;
      private bool _error;
      private bool _hasChanged;
      private string _keyValue;
      private string _value;
      private bool _isExpanded;
      private bool _hasChildErrors;
      private bool _isColorValue;
      private bool _isImageValue;
      private PropertyEntryCollection _childItems;

      /// <summary>
      /// True only for the descriptor whose name matches this fixed string, used to single out one
      /// property by name.
      /// </summary>
      internal bool IsCategory
      {
         get
         {
            return (this._propertyDescriptor.Name == "OxED8");
         } //IsCategory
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
      /// Gets or sets the key of the value, for a list of [key]text items; null when the property has no such list.
      /// </summary>
      internal string KeyValue
      {
         get
         {
            return _keyValue;
         } //KeyValue

         set
         {
            _keyValue = value;
         } //KeyValue
      }

      /// <summary>
      /// Gets or sets the value text shown for the property; empty until the value is loaded.
      /// </summary>
      internal string Value
      {
         get
         {
            return _value;
         } //Value

         set
         {
            _value = value;
         } //Value
      }

      /// <summary>
      /// Gets or sets whether the row is expanded.
      /// </summary>
      internal bool IsExpanded
      {
         get
         {
            return _isExpanded;
         } //IsExpanded

         set
         {
            _isExpanded = value;
         } //IsExpanded
      }

      /// <summary>
      /// Gets or sets whether a descendant of the row has an update error.
      /// </summary>
      internal bool HasChildErrors
      {
         get
         {
            return _hasChildErrors;
         } //HasChildErrors

         set
         {
            _hasChildErrors = value;
         } //HasChildErrors
      }

      /// <summary>
      /// Gets or sets whether the value comes from a list of colours.
      /// </summary>
      internal bool IsColorValue
      {
         get
         {
            return _isColorValue;
         } //IsColorValue

         set
         {
            _isColorValue = value;
         } //IsColorValue
      }

      /// <summary>
      /// Gets or sets whether the value comes from a list of images.
      /// </summary>
      internal bool IsImageValue
      {
         get
         {
            return _isImageValue;
         } //IsImageValue

         set
         {
            _isImageValue = value;
         } //IsImageValue
      }

      /// <summary>
      /// Gets or sets the child property entries for this property entry.
      /// </summary>
      /// <remarks>
      /// The <see cref="Children"/> property gets or sets the child property entries for this property entry.
      /// </remarks>
      internal PropertyEntryCollection Children
      {
         get
         {
            return _childItems;
         } //Children

         set
         {
            _childItems = value;
         } //Children
      }

      /// <summary>
      /// Creates an instance of the PropertyEntry class.
      /// </summary>
      /// <param name="property">PropertyDescriptor for this property.</param>
      /// <param name="objectType">Class Type for this property.</param>
      /// <param name="name">Name of the Property</param>
      /// <param name="displayName">Display name of the Property</param>
      /// <remarks>
      /// The <see cref="PropertyEntry"/> class constructor.
      /// </remarks>
      internal PropertyEntry(PropertyDescriptor property, Type objectType, string name, string displayName)
      {
         this.type = objectType;
         this.name = name;
         // Display name is passed through ValueHelper.GetDisplayName before it is stored, while
         // Description is taken from the descriptor as is.
         this.DisplayName = ValueHelper.GetDisplayName(displayName);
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
         this._keyValue = null;
         this._value = "";
         this._isExpanded = false;
         // The grid's state flags start false; IsExpanded is separate from the descriptor's
         // IsReadOnly copy above.
         this._hasChildErrors = false;
         this._isColorValue = false;
         this._isImageValue = false;
         this._childItems = null;
      } //PropertyEntry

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
