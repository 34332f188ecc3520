namespace Norsarex.WebPropertyGrid.Core
{
	using System.Collections;
	using System.Collections.Generic;

   /// <summary>
   /// Represents an ordered collection of property items that can be looked up by property name.
   /// </summary>
   internal class PropertyItemCollection : IEnumerable<PropertyItem>
   {
      /// <summary>
      /// The list keeps display order and the dictionary gives lookup by name; every add path must
      /// update both so they hold the same items.
      /// </summary>
      private List<PropertyItem> _properties;
      private Dictionary<string, PropertyItem> _propertyNames;

      /// <summary>
      /// Initializes a new instance of the PropertyItemCollection class.
      /// </summary>
      /// <remarks>
      /// The <see cref="PropertyItemCollection"/> class is the default constructor. 
      /// </remarks>
      internal PropertyItemCollection()
      {
         this._properties = new List<PropertyItem>();
         this._propertyNames = new Dictionary<string, PropertyItem>();
      }

      /// <summary>
      /// Gets the count of property items.
      /// </summary>
      /// <remarks>
      /// The <see cref="Count"/> property gets the count of property items.
      /// </remarks>
      internal int Count
      {
         get
         {
            return this._properties.Count;
         } //Count
      }

      /// <summary>
      /// Inserts a PropertyItem at the start of the PropertyItemCollection.
      /// </summary>
      /// <param name="item">PropertyItem to be inserted.</param>
      /// <remarks>
      /// The <see cref="Insert"/> method inserts a PropertyItem at the start of the PropertyItemCollection.
      /// </remarks>
      internal void Insert(PropertyItem item)
      {
         // Dictionary.Add throws on a duplicate property name, but only after the item is already
         // in the list, leaving the two out of step.
         this._properties.Insert(0, item);
         this._propertyNames.Add(item.PropertyName, item);
      } //Insert

      /// <summary>
      /// Adds a PropertyItem into the PropertyItemCollection.
      /// </summary>
      /// <param name="item">PropertyItem to be added.</param>
      /// <remarks>
      /// The <see cref="Add(PropertyItem)"/> method adds a PropertyItem into the PropertyItemCollection.
      /// </remarks>
      internal void Add(PropertyItem item)
      {
         this._properties.Add(item);
         this._propertyNames.Add(item.PropertyName, item);
      } //Add

      /// <summary>
      /// Adds the PropertyItems of another collection into the PropertyItemCollection.
      /// </summary>
      /// <param name="items">PropertyItems to be added.</param>
      /// <remarks>
      /// The <see cref="Add(PropertyItemCollection)"/> method adds PropertyItems into the PropertyItemCollection.
      /// </remarks>
      internal void Add(PropertyItemCollection items)
      {
         // Items are appended as one range before the names are added, so a duplicate name throws
         // partway through with the list already extended.
         this._properties.AddRange(items);
         foreach (PropertyItem item in items)
         {
            this._propertyNames.Add(item.PropertyName, item);
         }
      } //Add

      /// <summary>
      ///     Sorts the property items by display name.
      /// </summary>
      internal void Sort()
      {
         // Reorders only the list; the name lookup does not depend on order. List.Sort is not
         // stable, so equal display names may swap places.
         this._properties.Sort(Sort);
      }

      /// <summary>
      /// Compares two property items by display name.
      /// </summary>
      /// <param name="item1">The first property item.</param>
      /// <param name="item2">The second property item.</param>
      /// <returns>The result of comparing the display names.</returns>
      internal static int Sort(PropertyItem item1, PropertyItem item2)
      {
         // A culture-sensitive comparison of display names; null sorts before any string.
         return string.Compare(item1.DisplayName, item2.DisplayName);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      /// <summary>
      /// Returns a typed enumerator for the PropertyItemCollection.
      /// </summary>
      /// <returns>A typed enumerator for the PropertyItemCollection.</returns>
      public IEnumerator<PropertyItem> GetEnumerator()
      {
         return this._properties.GetEnumerator();
      }

      /// <summary>
      /// Gets the property item with the given property name.
      /// </summary>
      /// <param name="name">The property name.</param>
      /// <returns>The property item, or null if none has that name.</returns>
      internal PropertyItem GetItem(string name)
      {
         PropertyItem item;
         // A null name throws from the dictionary; an unknown name gives null.
         if (!this._propertyNames.TryGetValue(name, out item))
         {
            item = null;
         }
         return item;
      }
   }
}
