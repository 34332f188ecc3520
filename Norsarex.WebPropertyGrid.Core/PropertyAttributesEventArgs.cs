namespace Norsarex.WebPropertyGrid.Core
{
   using System.ComponentModel;

   /// <summary>
   /// Provides data for PropertyDescriptor Attributes event.
   /// </summary>
   public class PropertyAttributesEventArgs : PropertyEventArgs
   {
      private string _displayName;
      private bool _isBrowsable;
      private bool _isReadOnly;
      private bool _designTimeOnly;
      private PickerStyle _pickerStyle;
      private string _description;
      private string _helpLink;

      /// <summary>
      /// Gets or sets the display name of the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="DisplayName"/> property gets or sets the display name of the property.
      /// </remarks>
      public string DisplayName
      {
         get
         {
            return this._displayName;
         } //DisplayName

         set
         {
            this._displayName = value;
         } //DisplayName
      }

      /// <summary>
      /// Gets or sets whether the property is browsable.
      /// </summary>
      /// <remarks>
      /// The <see cref="IsBrowsable"/> property gets or sets whether the property is browsable.
      /// </remarks>
      public bool IsBrowsable
      {
         get
         {
            return this._isBrowsable;
         } //IsBrowsable

         set
         {
            this._isBrowsable = value;
         } //IsBrowsable
      }

      /// <summary>
      /// Gets or sets whether the property is read-only.
      /// </summary>
      /// <remarks>
      /// The <see cref="IsReadOnly"/> property gets or sets whether the property is read-only.
      /// </remarks>
      public bool IsReadOnly
      {
         get
         {
            return this._isReadOnly;
         } //IsReadOnly

         set
         {
            this._isReadOnly = value;
         } //IsReadOnly
      }

      /// <summary>
      /// Gets or sets whether the property is available at Design-Time only.
      /// </summary>
      /// <remarks>
      /// The <see cref="DesignTimeOnly"/> property gets or sets whether the property is available at Design-Time only.
      /// </remarks>
      public bool DesignTimeOnly
      {
         get
         {
            return this._designTimeOnly;
         } //DesignTimeOnly

         set
         {
            this._designTimeOnly = value;
         } //DesignTimeOnly
      }

      /// <summary>
      /// Gets or sets whether the picker style for the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="PickerStyle"/> property gets or sets whether the picker style for the property.
      /// </remarks>
      public PickerStyle PickerStyle
      {
         get
         {
            return this._pickerStyle;
         } //PickerStyle

         set
         {
            this._pickerStyle = value;
         } //PickerStyle
      }

      /// <summary>
      /// Gets or sets the description for the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="Description"/> property gets or sets the description for the property.
      /// </remarks>
      public string Description
      {
         get
         {
            return this._description;
         } //Description

         set
         {
            this._description = value;
         } //Description
      }

      /// <summary>
      /// Gets or sets the help link for the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="HelpLink"/> property gets or sets the help link for the property.
      /// </remarks>
      public string HelpLink
      {
         get
         {
            return this._helpLink;
         } //HelpLink

         set
         {
            this._helpLink = value;
         } //HelpLink
      }
   }
}
