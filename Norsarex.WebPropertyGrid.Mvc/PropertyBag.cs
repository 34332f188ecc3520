using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// ordered list of property entries with lookup by property name
	/// </summary>
	internal class PropertyBag : IEnumerable<PropertyEntry>
	{
		// sorted, stored list of property entries
		private List<PropertyEntry> store;

		// fast, random-access list of key + property entries
		private Dictionary<string, PropertyEntry> lookup;

		internal PropertyBag()
		{
			this.store = new List<PropertyEntry>();
			this.lookup = new Dictionary<string, PropertyEntry>();
		}

		/// <summary> readonly access to the total amount of property entries </summary>
		internal int Count
		{
			get
			{
				return this.store.Count;
			}
		}

		/// <summary>
		/// Both inserts add to the lookup with Dictionary.Add, so a duplicate PropertyName throws.
		/// The throw happens after the store has already changed, which leaves the two collections
		/// out of step.
		/// </summary>
		internal void Prepend(PropertyEntry entry)
		{
			store.Insert(0, entry);
			lookup.Add(entry.PropertyName, entry);
		}

		internal void Add(PropertyEntry entry)
		{
			store.Add(entry);
			lookup.Add(entry.PropertyName, entry);
		}

		/// <summary>
		/// Every name in other must be new here. A clash throws partway through, after the whole
		/// range has been added to the store.
		/// </summary>
		internal void Add(PropertyBag other)
		{
			this.store.AddRange(other);
			foreach (PropertyEntry entry in other)
			{
				this.lookup.Add(entry.PropertyName, entry);
			}
		}

		/// <summary>
		/// sorts the entries by display name
		/// </summary>
		internal void SortPropertyEntries()
		{
			// List.Sort is not stable, so entries with equal display names may change relative
			// order. The lookup is unaffected.
			this.store.Sort(Compare);
		}

		internal static int Compare(PropertyEntry left, PropertyEntry right)
		{
			// This comparison is culture-sensitive, so the sort order can differ between server
			// cultures.
			return string.Compare(left.DisplayName, right.DisplayName);
		}

		#region IEnumerable<PropertyEntry> Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<PropertyEntry> GetEnumerator()
		{
			return this.store.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Returns null rather than throwing when the name is unknown. A null name makes
		/// TryGetValue throw.
		/// </summary>
		internal PropertyEntry FindEntry(string name)
		{
			PropertyEntry entry;
			bool found = this.lookup.TryGetValue(name, out entry);
			if (!found)
				entry = null;
			return entry;
		}
	}
}
