namespace Norsarex.WebPropertyGrid.Core
{
   using System;

   /// <summary>
   /// Provides data for PropertyDescriptor events.
   /// </summary>
   public class PropertyEventArgs : EventArgs
   {
      /// <summary>
      /// Protected fields so derived event args can set the type and name in their constructors,
      /// since the public properties are read-only.
      /// </summary>
      protected Type type;
      protected string name;

      /// <summary>
      /// Gets the type of class the property belongs to.
      /// </summary>
      public Type ObjectType
      {
         get
         {
            return type;
         } //ObjectType
      }

      /// <summary>
      /// Gets the name of the property.
      /// </summary>
      public string PropertyName
      {
         get
         {
            return this.name;
         } //PropertyName
      }
   }
}
