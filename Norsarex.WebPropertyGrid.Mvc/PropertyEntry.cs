using System;
using System.ComponentModel;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// grid description of a single object property
	/// </summary>
	internal class PropertyEntry : PropertyAttributesEventArgs
	{
		#region private fields
		private System.ComponentModel.PropertyDescriptor base_descriptor;
		private object default_value;

		private bool is_expanded;

		private bool has_error;
		private bool is_errored;

		private string extended_value;
		private string value;

		private bool is_color_mode;
		private bool is_image_mode;
		private bool is_updated;

		private PropertyBag subproperties;
		#endregion private fields

		/// <summary>
		/// Is this the descriptor of a category row
		/// </summary>
		internal bool IsCategory
		{
			get
			{
				// These compare the raw member name of the wrapped descriptor, not the packaged
				// name stored in the base class.
				return this.base_descriptor.Name == "OxED8";
			}
		}
		/// <summary>
		/// Is this the descriptor of the notice row
		/// </summary>
		internal bool IsLicenseEntry
		{
			get
			{
				return this.base_descriptor.Name == "OxB52";
			}
		}
		/// <summary>
		/// Accessor to basic descriptor object
		/// </summary>
		internal System.ComponentModel.PropertyDescriptor PropertyDescriptor
		{
			get
			{
				return this.base_descriptor;
			}
		}
		/// <summary>
		/// Accessor to basic preset value for this property
		/// </summary>
		internal object DefaultValue
		{
			get
			{
				return this.default_value;
			}
			set
			{
				this.default_value = value;
			}
		}
		/// <summary>
		/// Accessor to the flag that shows if a child of this property has an update error
		/// </summary>
		internal bool HasError
		{
			get
			{
				return this.has_error;
			}
			set
			{
				this.has_error = value;
			}
		}
		/// <summary>
		/// Accessor to the flag that shows if this property failed to update
		/// </summary>
		internal bool IsErrored
		{
			get
			{
				return this.is_errored;
			}
			set
			{
				this.is_errored = value;
			}
		}
		internal string ExtendedValue
		{
			get
			{
				return this.extended_value;
			}
			set
			{
				this.extended_value = value;
			}
		}
		internal string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
		/// <summary>
		/// Accessor to the flag that shows if this property is expanded
		/// </summary>
		internal bool IsExpanded
		{
			get
			{
				return this.is_expanded;
			}
			set
			{
				this.is_expanded = value;
			}
		}
		internal bool IsColorMode
		{
			get
			{
				return this.is_color_mode;
			}
			set
			{
				this.is_color_mode = value;
			}
		}
		internal bool IsImageMode
		{
			get
			{
				return this.is_image_mode;
			}
			set
			{
				this.is_image_mode = value;
			}
		}
		internal bool IsUpdated
		{
			get
			{
				return this.is_updated;
			}
			set
			{
				this.is_updated = value;
			}
		}
		/// <summary>
		/// Accessor to the entries of the properties of this property value
		/// </summary>
		internal PropertyBag Subproperties
		{
			get
			{
				return this.subproperties;
			}
			set
			{
				this.subproperties = value;
			}
		}
		#region constructors
		/// <summary>
		/// The name must already be packaged by the caller, while the display name is packaged
		/// here. Passing a packaged display name would package it twice.
		/// </summary>
		internal PropertyEntry(System.ComponentModel.PropertyDescriptor basic_prop_desc,
				   Type at,
				   string namestring,
				   string dispname)
		{
			this.type = at;

			// namestring has to be already packaged, by the caller
			this.name = namestring;

			// display name is packaged always 
			this.DisplayName = ConverterTypeCatalog.PackageString(dispname);

			//browsable, readonly copy
			this.IsBrowsable = basic_prop_desc.IsBrowsable;
			// These are copied once at construction, so later changes made through
			// PropertyAttributesEventArgs do not reach the wrapped descriptor.
			this.IsReadOnly = basic_prop_desc.IsReadOnly;
			this.DesignTimeOnly = basic_prop_desc.DesignTimeOnly;

			//picker style 
			this.PickerStyle = GetPickerStyle(basic_prop_desc);

			// description of the property
			this.Description = basic_prop_desc.Description;

			//link to the helpfile
			this.HelpLink = GetHelpLink(basic_prop_desc);

			//save all the internal meaning fields
			this.base_descriptor = basic_prop_desc;
			// Null both when there is no DefaultValueAttribute and when the attribute's value is
			// null. Callers cannot tell the two cases apart.
			this.default_value = GetDefaultValue(basic_prop_desc);
			this.is_expanded = false;

			this.has_error = false;
			this.is_errored = false;

			this.extended_value = null;
			// Value starts empty, not null, while ExtendedValue starts null. Code that tests for "no
			// value" must treat the two differently.
			this.value = "";
			this.is_color_mode = false;
			this.is_image_mode = false;
			this.is_updated = false;
			// Stays null until a caller builds child descriptors. Code that reads it must check
			// for null.
			this.subproperties = null;
		}

		private PickerStyle GetPickerStyle(System.ComponentModel.PropertyDescriptor basic_prop_desc)
		{
			PickerStyle custom_picker_style = PickerStyle.None;

			// Looks only at attributes on the property itself. Without the attribute, the style is
			// PickerStyle.None.
			CustomPickerAttribute custom_picker_attribute
			   = basic_prop_desc.Attributes[typeof(CustomPickerAttribute)] as CustomPickerAttribute;

			if (custom_picker_attribute != null)
			{
				custom_picker_style = custom_picker_attribute.PickerStyle;
			}

			return custom_picker_style;
		}

		private string GetHelpLink(System.ComponentModel.PropertyDescriptor basic_prop_desc)
		{
			string help_url = null;

			HelpLinkAttribute help_url_attribute
				= basic_prop_desc.Attributes[typeof(HelpLinkAttribute)] as HelpLinkAttribute;

			if (help_url_attribute != null)
			{
				help_url = help_url_attribute.HelpLink;
			}

			return help_url;
		}

		private object GetDefaultValue(System.ComponentModel.PropertyDescriptor basic_prop_desc)
		{
			object default_value = null;

			// default value
			System.ComponentModel.DefaultValueAttribute default_value_attribute
				= basic_prop_desc.Attributes[typeof(System.ComponentModel.DefaultValueAttribute)]
					as System.ComponentModel.DefaultValueAttribute;

			if (default_value_attribute != null)
			{
				default_value = default_value_attribute.Value;
			}

			return default_value;
		}
		#endregion
	}
}
