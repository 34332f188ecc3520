namespace Norsarex.WebPropertyGrid.Core
{
   using System;

   /// <summary>
   /// Marks a property whose value is picked with the page's own picker.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property)]
   public class CustomPickerAttribute : Attribute
   {
      private PickerStyle _pickerStyle;

      public PickerStyle PickerStyle
      {
         get { return this._pickerStyle; } //PickerStyle
      }

      public CustomPickerAttribute(PickerStyle pickerStyle)
      {
         this._pickerStyle = pickerStyle;
      } //CustomPickerAttribute
   }

   /// <summary>
   /// Gives a property a help link, shown with its description.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property)]
   public class HelpLinkAttribute : Attribute
   {
      private string _helpLink;

      public string HelpLink
      {
         get { return this._helpLink; } //HelpLink
      }

      public HelpLinkAttribute(string helpLink)
      {
         this._helpLink = helpLink;
      } //HelpLinkAttribute
   }
}
