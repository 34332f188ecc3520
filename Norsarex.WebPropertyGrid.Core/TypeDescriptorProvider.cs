namespace Norsarex.WebPropertyGrid.Core
{
   using System.Collections.Generic;
   using System.ComponentModel;

   /// <summary>
   /// Caches the property descriptors of objects.
   /// </summary>
   internal class TypeDescriptorProvider
   {
      /// <summary>
      /// Keyed by the object instance itself using its Equals and GetHashCode, so objects that
      /// compare equal share one entry. The dictionary is not synchronised and never evicts.
      /// </summary>
      private Dictionary<object, PropertyDescriptorCollection> _properties;

      internal TypeDescriptorProvider()
      {
         this._properties = new Dictionary<object, PropertyDescriptorCollection>();
      } //TypeDescriptorProvider

      /// <summary>
      /// Gets the property descriptors of an object, reading them once per object.
      /// </summary>
      /// <param name="targetObject">The object whose properties are wanted.</param>
      /// <returns>The property descriptors of the object.</returns>
      internal PropertyDescriptorCollection GetProperties(object targetObject)
      {
         PropertyDescriptorCollection properties;
         // A null target throws from the dictionary lookup before TypeDescriptor is reached.
         if (!this._properties.TryGetValue(targetObject, out properties))
         {
            // Descriptors are read once per instance; properties added later through a type
            // descriptor provider are not seen for an object already cached.
            properties = TypeDescriptor.GetProperties(targetObject);
            this._properties.Add(targetObject, properties);
         }
         return properties;
      } //GetProperties
   } //TypeDescriptorProvider
}
