using System.Collections.Generic;

using System.ComponentModel;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// cache of property descriptor collections per component
	/// </summary>
	class TypeDescriptorProvider
	{
		#region private fields
		private Dictionary<object, PropertyDescriptorCollection> cache;
		#endregion private fields

		#region constructors
		/// <summary>
		/// Constructs instance of the TypeDescriptorProvider
		/// </summary>
		internal TypeDescriptorProvider()
		{
			// Keys use the component's own Equals and GetHashCode. Two equal components share one
			// entry, and entries are never removed, so components stay referenced for the life of
			// this cache.
			cache = new Dictionary<object, PropertyDescriptorCollection>();
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Returns the property descriptors of the component, reading them only once
		/// </summary>
		internal PropertyDescriptorCollection GetProperties(object component)
		{
			PropertyDescriptorCollection found;
			bool exists = cache.TryGetValue(component, out found);

			if (!exists)
			{
				// Because the collection is read once, attributes or providers added to
				// TypeDescriptor later are not reflected for an already cached component.
				found = TypeDescriptor.GetProperties(component);
				cache.Add(component, found);
			}
			return found;
		}
		#endregion methods
	}
}
