namespace Norsarex.WebPropertyGrid.Core
{
	using System.Collections;
	using System.Collections.Generic;

   /// <summary>
   /// Represents an ordered collection of property entries that can be looked up by property name.
   /// </summary>
   internal class PropertyEntryCollection : IEnumerable<PropertyEntry>
   {
      /// <summary>
      /// The list keeps display order and the dictionary gives lookup by name; every add path must
      /// update both so they hold the same items.
      /// </summary>
      private List<PropertyEntry> _properties;
      private Dictionary<string, PropertyEntry> _propertyNames;

      /// <summary>
      /// Initializes a new instance of the PropertyEntryCollection class.
      /// </summary>
      /// <remarks>
      /// The <see cref="PropertyEntryCollection"/> class is the default constructor. 
      /// </remarks>
      internal PropertyEntryCollection()
      {
         this._properties = new List<PropertyEntry>();
         this._propertyNames = new Dictionary<string, PropertyEntry>();
      }

      /// <summary>
      /// Gets the count of property entries.
      /// </summary>
      /// <remarks>
      /// The <see cref="Count"/> property gets the count of property entries.
      /// </remarks>
      internal int Count
      {
         get
         {
            return this._properties.Count;
         } //Count
      }

      /// <summary>
      /// Inserts a PropertyEntry at the start of the PropertyEntryCollection.
      /// </summary>
      /// <param name="item">PropertyEntry to be inserted.</param>
      /// <remarks>
      /// The <see cref="Insert"/> method inserts a PropertyEntry at the start of the PropertyEntryCollection.
      /// </remarks>
      internal void Insert(PropertyEntry item)
      {
         // Dictionary.Add throws on a duplicate property name, but only after the item is already
         // in the list, leaving the two out of step.
         this._properties.Insert(0, item);
         this._propertyNames.Add(item.PropertyName, item);
      } //Insert

      /// <summary>
      /// Adds a PropertyEntry into the PropertyEntryCollection.
      /// </summary>
      /// <param name="item">PropertyEntry to be added.</param>
      /// <remarks>
      /// The <see cref="Add(PropertyEntry)"/> method adds a PropertyEntry into the PropertyEntryCollection.
      /// </remarks>
      internal void Add(PropertyEntry item)
      {
         this._properties.Add(item);
         this._propertyNames.Add(item.PropertyName, item);
      } //Add

      /// <summary>
      /// Adds the entries of another collection into the PropertyEntryCollection.
      /// </summary>
      /// <param name="items">Entries to be added.</param>
      /// <remarks>
      /// The <see cref="Add(PropertyEntryCollection)"/> method adds the entries into the PropertyEntryCollection.
      /// </remarks>
      internal void Add(PropertyEntryCollection items)
      {
         // Items are appended as one range before the names are added, so a duplicate name throws
         // partway through with the list already extended.
         this._properties.AddRange(items);
         foreach (PropertyEntry item in items)
         {
            this._propertyNames.Add(item.PropertyName, item);
         }
      } //Add

      /// <summary>
      ///     Sorts the property entries by display name.
      /// </summary>
      internal void Sort()
      {
         // Reorders only the list; the name lookup does not depend on order. List.Sort is not
         // stable, so equal display names may swap places.
         this._properties.Sort(Sort);
      }

      /// <summary>
      /// Compares two property entries by display name.
      /// </summary>
      /// <param name="item1">The first property entry.</param>
      /// <param name="item2">The second property entry.</param>
      /// <returns>The result of comparing the display names.</returns>
      internal static int Sort(PropertyEntry item1, PropertyEntry item2)
      {
         // A culture-sensitive comparison of display names; null sorts before any string.
         return string.Compare(item1.DisplayName, item2.DisplayName);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      /// <summary>
      /// Returns a typed enumerator for the PropertyEntryCollection.
      /// </summary>
      /// <returns>A typed enumerator for the PropertyEntryCollection.</returns>
      public IEnumerator<PropertyEntry> GetEnumerator()
      {
         return this._properties.GetEnumerator();
      }

      /// <summary>
      /// Gets the property entry with the given property name.
      /// </summary>
      /// <param name="name">The property name.</param>
      /// <returns>The property entry, or null if none has that name.</returns>
      internal PropertyEntry Find(string name)
      {
         PropertyEntry item;
         // A null name throws from the dictionary; an unknown name gives null.
         if (!this._propertyNames.TryGetValue(name, out item))
         {
            item = null;
         }
         return item;
      }
   }
}
