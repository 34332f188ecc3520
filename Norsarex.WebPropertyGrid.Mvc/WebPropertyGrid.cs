/*
 * Builds an editable, browser-side property grid for any object and returns it as HTML and
 * JavaScript for an ASP.NET MVC view. Assigning SelectedObject runs Assemble, which loads the
 * posted hidden fields, reflects the object into a tree of PropertyEntry bags (grouped by category
 * or flat, optionally sorted, capped by count and depth), applies posted edits through type
 * converters and fills in display values. RenderControl then calls AssembleRenderOpener,
 * AssembleContents and AssembleEndControl in that order; each later step closes elements or script
 * text that an earlier one opened. RenderMode picks the output: Complete writes literal HTML,
 * IncludeScript wraps the same markup in a script function that splices values in from a JSON
 * settings object at run time, and ObjectValues writes only hidden data spans plus a script
 * reference. Any setting that is read during reflection must be set before SelectedObject, because
 * assembly happens inside that setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web.Mvc;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>Displays the properties of an object on a Web page.</summary>
	internal class WebPropertyGrid : MvcControl
	{	
		/// <summary>Occurs right after reflection for a property to override its settings.</summary>
		public event OverridePropertyAttributesEventHandler OverridePropertyAttributes;

		/// <summary>Occurs when an error occurs updating a property.</summary>
		public event OverrideUpdateErrorEventHandler OverrideUpdateError;

		/// <summary>
		/// Posted form values given to the constructor; when null, Assemble loads no hidden fields
		/// and takes the first-render path.
		/// </summary>
		private NameValueCollection mForm;
		private LicenseManager mAbout;
		/// <summary>
		/// The object being edited. Reflection, value updates and value synchronization all start
		/// from it.
		/// </summary>
		private object mSelectedObject;
		/// <summary>
		/// Set to true whenever a form collection was supplied, even if it contained no edits.
		/// </summary>
		private bool mUpdateOccurred;
		private int mUpdateSuccessCount;
		private int mUpdateErrorCount;
		/// <summary>
		/// Caps the total number of entries across the whole tree, because the counter is passed by
		/// ref through every category and nesting level.
		/// </summary>
		private int mMaxPropertyCount = 1000;
		/// <summary>
		/// Caps nesting levels; root properties sit at depth 0, so the default of 10 allows depths
		/// 0 through 9.
		/// </summary>
		private int mMaxPropertyDepth = 10;
		/// <summary>
		/// Comma-separated category names; GetExpandState turns them into the JSON expand state.
		/// </summary>
		private string mExpandCategories;
		private GridEntryAttributes mGridEntryAttributes;
		/// <summary>
		/// Root of the reflected tree. When grouping is on, it holds category entries whose
		/// Subproperties are the real properties; when grouping is off, it holds the properties
		/// directly and can be null if none qualify.
		/// </summary>
		private PropertyBag mPropertyEntries;
		/// <summary>
		/// Standard-value lists keyed by converter lookup type. GetPropertyEntries fills it and
		/// shares it across the whole tree, AssembleHelperProperties marks the lists it references,
		/// and AssembleHelperEnumerables writes out only the marked ones.
		/// </summary>
		private Dictionary<Type, EntryDropdown> mDropdowns;
		/// <summary>
		/// Becomes true once any editable row has a picker style, so AssembleHelperImages writes
		/// the picker image template.
		/// </summary>
		private bool mPickerOccurred;
		/// <summary>
		/// The three hidden fields that carry posted edits, expand state and a postback marker;
		/// InitializeKeys creates them with names formatted from ClientID.
		/// </summary>
		private FormField mUpdateField;
		private FormField mExpandField;
		private FormField mPostbackField;

		/// <summary>Gets the version information for this control.</summary>
		[
		System.ComponentModel.Browsable(false)
		]
		public virtual string About
		{
			get
			{
				return mAbout.GetVersionInfo(false);
			}
		}

		/// <summary>Gets and sets the user data for this control.</summary>
		[
		System.ComponentModel.Browsable(false)
		]
		public virtual string UserData
		{
			get
			{
				return mAbout.GetLicenseKey();
			}
			set
			{
				mAbout.SetLicenseKey(value);
			}
		}

		/// <summary>Gets and sets the object whose properties are displayed.</summary>
		[
		System.ComponentModel.Browsable(false)
		]
		public virtual object SelectedObject
		{
			get
			{
				return mSelectedObject;
			}
			set
			{
				// A non-null assignment reflects and updates immediately, so PropertySort,
				// MaxPropertyCount, MaxPropertyDepth, ShowSystemColors and RenderMode should
				// already hold their final values. Assigning null leaves the previous entry tree
				// in place.
				mSelectedObject = value;
				if (mSelectedObject != null) {
					Assemble();
				}
			}
		}

		/// <summary>Sets the maximum number of properties allowable (zero or less does not impose a limit).</summary>
		[
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.Description("Sets the maximum number of properties allowable (zero or less does not impose a limit)."),
		System.ComponentModel.DefaultValue(1000)
		]
		public virtual int MaxPropertyCount
		{
			get
			{
				return mMaxPropertyCount;
			}
			set
			{
				// A later change has no effect on an existing tree unless it happens during
				// Assemble's postback path, which compares the limits before and after applying
				// values.
				mMaxPropertyCount = value;
			}
		}

		/// <summary>Sets the maximum nested property depth allowable (zero or less does not impose a limit).</summary>
		[
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.Description("Sets the maximum nested property depth allowable (zero or less does not impose a limit)."),
		System.ComponentModel.DefaultValue(10)
		]
		public virtual int MaxPropertyDepth
		{
			get
			{
				return mMaxPropertyDepth;
			}
			set
			{
				mMaxPropertyDepth = value;
			}
		}

		/// <summary>Gets a flag that indicates if an update occurred.</summary>
		[
		System.ComponentModel.ReadOnly(true),
		System.ComponentModel.Category("Results"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Gets a flag that indicates if an update occurred.")
		]
		public virtual bool UpdateOccurred
		{
			get
			{
				return mUpdateOccurred;
			}
		}

		/// <summary>Gets the number of successful property updates that occurred.</summary>
		[
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Category("Results"),
		System.ComponentModel.ReadOnly(true),
		System.ComponentModel.Description("Gets the number of successful property updates that occurred.")
		]
		public virtual int UpdateSuccessCount
		{
			get
			{
				return mUpdateSuccessCount;
			}
		}

		/// <summary>Gets the number of property update errors that occurred.</summary>
		[
		System.ComponentModel.Category("Results"),
		System.ComponentModel.ReadOnly(true),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Description("Gets the number of property update errors that occurred.")
		]
		public virtual int UpdateErrorCount
		{
			get
			{
				return mUpdateErrorCount;
			}
		}

		/// <summary>Sets the type of sorting that the WebPropertyGrid will use to display properties.</summary>
		[
		System.ComponentModel.DefaultValue(Norsarex.WebPropertyGrid.Mvc.PropertySort.CategorizedAlphabetical),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Sets the type of sorting that the WebPropertyGrid will use to display properties.")
		]
		public virtual PropertySort PropertySort
		{
			get
			{
				// Appearance and behavior settings live in ViewState and fall back to the given
				// default through GetViewState when the key is absent or null.
				return GetViewState("PropertySort", PropertySort.CategorizedAlphabetical);
			}
			set
			{
				ViewState["PropertySort"] = value;
			}
		}

		/// <summary>Sets the number of rows to use in the description pane (zero or less hides the pane).</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(4),
		System.ComponentModel.Description("Sets the number of rows to use in the description pane (zero or less hides the pane).")
		]
		public virtual int HelpRowCount
		{
			get
			{
				// Zero or less hides the description pane; AssembleSettings sends negative values
				// as "0".
				return GetViewState("HelpRowCount", 4);
			}
			set
			{
				ViewState["HelpRowCount"] = value;
			}
		}

		/// <summary>Sets the description displayed when selecting a category.</summary>
		[
		System.ComponentModel.DefaultValue("A property group."),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Sets the description displayed when selecting a category.")
		]
		public virtual string CategoryDescription
		{
			get
			{
				return GetViewState("CategoryDescription", "A property group.");
			}
			set
			{
				ViewState["CategoryDescription"] = value;
			}
		}

		/// <summary>The color used when there is empty space behind the control.</summary>
		[
		System.ComponentModel.DefaultValue(typeof(Color), "DarkGray"),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("The color used when there is empty space behind the control.")
		]
		public virtual Color ContainerColor
		{
			get
			{
				return GetViewState("ContainerColor", Color.DarkGray);
			}
			set
			{
				ViewState["ContainerColor"] = value;
			}
		}

		/// <summary>The background color used for the category headings.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Description("The background color used for the category headings.")
		]
		public virtual Color CategoryBackColor
		{
			get
			{
				return GetViewState("CategoryBackColor", Color.Empty);
			}
			set
			{
				ViewState["CategoryBackColor"] = value;
			}
		}

		/// <summary>The text color used for the category headings.</summary>
		[
		System.ComponentModel.Description("The text color used for the category headings."),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(typeof(Color), "")
		]
		public virtual Color CategoryForeColor
		{
			get
			{
				return GetViewState("CategoryForeColor", Color.Empty);
			}
			set
			{
				ViewState["CategoryForeColor"] = value;
			}
		}

		/// <summary>The color used for the divider above the description pane.</summary>
		[
		System.ComponentModel.Description("The color used for the divider above the description pane."),
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Category("Appearance")
		]
		public virtual Color SeparatorColor
		{
			get
			{
				return GetViewState("SeparatorColor", Color.Empty);
			}
			set
			{
				ViewState["SeparatorColor"] = value;
			}
		}

		/// <summary>The background color of the description pane.</summary>
		[
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Description("The background color of the description pane."),
		System.ComponentModel.Category("Appearance")
		]
		public virtual Color HelpBackColor
		{
			get
			{
				return GetViewState("HelpBackColor", Color.Empty);
			}
			set
			{
				ViewState["HelpBackColor"] = value;
			}
		}

		/// <summary>The text color of the description pane.</summary>
		[
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Description("The text color of the description pane."),
		System.ComponentModel.Category("Appearance")
		]
		public virtual Color HelpForeColor
		{
			get
			{
				return GetViewState("HelpForeColor", Color.Empty);
			}
			set
			{
				ViewState["HelpForeColor"] = value;
			}
		}

		/// <summary>The text color used for error content.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(typeof(Color), "Red"),
		System.ComponentModel.Description("The text color used for error content.")
		]
		public virtual Color ErrorColor
		{
			get
			{
				return GetViewState("ErrorColor", Color.Red);
			}
			set
			{
				ViewState["ErrorColor"] = value;
			}
		}

		/// <summary>Sets the message displayed when there are property update error(s).</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Sets the message displayed when there are property update error(s)."),
		System.ComponentModel.DefaultValue("Property update error(s) occurred.")
		]
		public virtual string ErrorDescription
		{
			get
			{
				return GetViewState("ErrorDescription", "Property update error(s) occurred.");
			}
			set
			{
				ViewState["ErrorDescription"] = value;
			}
		}

		/// <summary>The image used when a property has been collapsed.</summary>
		[
		System.ComponentModel.Category("Images"),
		System.ComponentModel.Description("The image used when a property has been collapsed."),
		System.ComponentModel.DefaultValue("")
		]
		public virtual string CollapsedImageUrl
		{
			get
			{
				return GetViewState("CollapsedImageUrl", "");
			}
			set
			{
				ViewState["CollapsedImageUrl"] = value;
			}
		}

		/// <summary>The image used when a property has been expanded.</summary>
		[
		System.ComponentModel.Description("The image used when a property has been expanded."),
		System.ComponentModel.Category("Images"),
		System.ComponentModel.DefaultValue("")
		]
		public virtual string ExpandedImageUrl
		{
			get
			{
				return GetViewState("ExpandedImageUrl", "");
			}
			set
			{
				ViewState["ExpandedImageUrl"] = value;
			}
		}

		/// <summary>The image used for properties that have drop-down options.</summary>
		[
		System.ComponentModel.Description("The image used for properties that have drop-down options."),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Category("Images")
		]
		public virtual string DropdownImageUrl
		{
			get
			{
				return GetViewState("DropdownImageUrl", "");
			}
			set
			{
				ViewState["DropdownImageUrl"] = value;
			}
		}

		/// <summary>The image used for properties that have a custom picker dialog.</summary>
		[
		System.ComponentModel.Category("Images"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("The image used for properties that have a custom picker dialog.")
		]
		public virtual string PickerImageUrl
		{
			get
			{
				return GetViewState("PickerImageUrl", "");
			}
			set
			{
				ViewState["PickerImageUrl"] = value;
			}
		}

		/// <summary>The image used when a property has been changed.</summary>
		[
		System.ComponentModel.Description("The image used when a property has been changed."),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Category("Images")
		]
		public virtual string ChangedImageUrl
		{
			get
			{
				return GetViewState("ChangedImageUrl", "");
			}
			set
			{
				ViewState["ChangedImageUrl"] = value;
			}
		}

		/// <summary>The image used when a property update error occurs.</summary>
		[
		System.ComponentModel.Description("The image used when a property update error occurs."),
		System.ComponentModel.Category("Images"),
		System.ComponentModel.DefaultValue("")
		]
		public virtual string ErrorImageUrl
		{
			get
			{
				return GetViewState("ErrorImageUrl", "");
			}
			set
			{
				ViewState["ErrorImageUrl"] = value;
			}
		}

		/// <summary>Sets whether to show changed images when property update errors occur.</summary>
		[
		System.ComponentModel.Description("Sets whether to show changed images when property update errors occur."),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(true)
		]
		public virtual bool ShowChangedImages
		{
			get
			{
				return GetViewState("ShowChangedImages", true);
			}
			set
			{
				ViewState["ShowChangedImages"] = value;
			}
		}

		/// <summary>Sets whether to show error images when property update errors occur.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Sets whether to show error images when property update errors occur."),
		System.ComponentModel.DefaultValue(true)
		]
		public virtual bool ShowErrorImages
		{
			get
			{
				return GetViewState("ShowErrorImages", true);
			}
			set
			{
				ViewState["ShowErrorImages"] = value;
			}
		}

		/// <summary>The text color used for read-only properties.</summary>
		[
		System.ComponentModel.Description("The text color used for read-only properties."),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(typeof(Color), "")
		]
		public virtual Color ReadOnlyColor
		{
			get
			{
				return GetViewState("ReadOnlyColor", Color.Empty);
			}
			set
			{
				ViewState["ReadOnlyColor"] = value;
			}
		}

		/// <summary>The background color used for the dropdown boxes.</summary>
		[
		System.ComponentModel.Description("The background color used for the dropdown boxes."),
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Category("Appearance")
		]
		public virtual Color DropdownBackColor
		{
			get
			{
				return GetViewState("DropdownBackColor", Color.Empty);
			}
			set
			{
				ViewState["DropdownBackColor"] = value;
			}
		}

		/// <summary>The text color used for the dropdown boxes.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(typeof(Color), ""),
		System.ComponentModel.Description("The text color used for the dropdown boxes.")
		]
		public virtual Color DropdownForeColor
		{
			get
			{
				return GetViewState("DropdownForeColor", Color.Empty);
			}
			set
			{
				ViewState["DropdownForeColor"] = value;
			}
		}

		/// <summary>Sets whether to include system colors in the dropdown boxes.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Sets whether to include system colors in the dropdown boxes.")
		]
		public virtual bool ShowSystemColors
		{
			get
			{
				// Only consulted when a Color dropdown list is first built; the list is then
				// cached per lookup type in mDropdowns for this instance.
				return GetViewState("ShowSystemColors", false);
			}
			set
			{
				ViewState["ShowSystemColors"] = value;
			}
		}

		/// <summary>Sets the behavior to use when rendering the control.</summary>
		[
		System.ComponentModel.DefaultValue(Norsarex.WebPropertyGrid.Mvc.RenderMode.Complete),
		System.ComponentModel.Description("Sets the behavior to use when rendering the control."),
		System.ComponentModel.Category("Behavior")
		]
		public virtual RenderMode RenderMode
		{
			get
			{
				// Complete, IncludeScript and ObjectValues select separate branches in almost
				// every Assemble method; other values make most of those branches write nothing.
				return GetViewState("RenderMode", RenderMode.Complete);
			}
			set
			{
				ViewState["RenderMode"] = value;
			}
		}

		/// <summary>Sets the behavior to use when updating property values.</summary>
		[
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.DefaultValue(Norsarex.WebPropertyGrid.Mvc.UpdateMode.ChangedProperties),
		System.ComponentModel.Description("Sets the behavior to use when updating property values.")
		]
		public virtual UpdateMode UpdateMode
		{
			get
			{
				// Sent to the client as two flags, one true for AllProperties and one true for
				// None; ChangedProperties leaves both false.
				return GetViewState("UpdateMode", UpdateMode.ChangedProperties);
			}
			set
			{
				ViewState["UpdateMode"] = value;
			}
		}

		/// <summary>Sets the list of categories that should be expanded when the page loads.</summary>
		[
		System.ComponentModel.Description("Sets the list of categories that should be expanded when the page loads."),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Category("Appearance")
		]
		public virtual string ExpandCategories
		{
			get
			{
				return mExpandCategories;
			}
			set
			{
				mExpandCategories = value;
				// A posted expand state wins. The category list is converted and applied only when
				// the field is still empty, and applying it needs mPropertyEntries, so it affects
				// the tree only after SelectedObject has been assigned.
				if (string.IsNullOrEmpty(mExpandField.Value)) {
					mExpandField.Value = GetExpandState();
					ApplyExpandState();
				}
			}
		}

		/// <summary>Sets the message displayed when the control is being loaded.</summary>
		[
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.Description("Sets the message displayed when the control is being loaded."),
		System.ComponentModel.DefaultValue("Loading WebPropertyGrid...")
		]
		public virtual string LoadingText
		{
			get
			{
				return GetViewState("LoadingText", "Loading WebPropertyGrid...");
			}
			set
			{
				ViewState["LoadingText"] = value;
			}
		}

		/// <summary>Sets the prefix string to use for custom css class names.</summary>
		[
		System.ComponentModel.Description("Sets the prefix string to use for custom css class names."),
		System.ComponentModel.Category("Behavior"),
		System.ComponentModel.DefaultValue("cwpg")
		]
		public virtual string CustomClassPrefix
		{
			get
			{
				// The prefix is placed before fixed suffixes such as Name, Value, Icon or
				// Container, giving class names like "cwpgName"; the outer "cwpgReset" class is
				// written literally and is not prefixed.
				return GetViewState("CustomClassPrefix", "cwpg");
			}
			set
			{
				ViewState["CustomClassPrefix"] = value;
			}
		}

		/// <summary>Sets the text string displayed when a property contains a help link.</summary>
		[
		System.ComponentModel.Description("Sets the text string displayed when a property contains a help link."),
		System.ComponentModel.Category("Appearance"),
		System.ComponentModel.DefaultValue("Click for help.")
		]
		public virtual string HelpLinkText
		{
			get
			{
				return GetViewState("HelpLinkText", "Click for help.");
			}
			set
			{
				ViewState["HelpLinkText"] = value;
			}
		}

		/// <summary>
		/// Constructs a new web property grid.
		/// </summary>
		public WebPropertyGrid() : this(null)
		{
		}

		/// <summary>
		/// Constructs a new web property grid with the given id.
		/// </summary>
		public WebPropertyGrid(string id) : this(id, null)
		{
		}

		/// <summary>
		/// Constructs a new web property grid with the given id and collection of posted form values.
		/// </summary>
		public WebPropertyGrid(string id, NameValueCollection form)
		{
			// ID is assigned before InitializeKeys runs, because the hidden field names are
			// formatted from ClientID.
			ID = id;
			mForm = form;
			mAbout = new LicenseManager();
			mGridEntryAttributes = new GridEntryAttributes();
			mDropdowns = new Dictionary<Type, EntryDropdown>();
			mAbout.ValidateLicense();
			// Runs last, so each instance gets its own hidden field names once its identity is
			// set.
			InitializeKeys();
		}

		/// <summary>
		/// Returns DefaultValue when the key is missing or holds null. Otherwise the stored object
		/// is cast to T, so a value stored under the wrong type (for example an int under a bool
		/// setting) throws InvalidCastException when read.
		/// </summary>
		private T GetViewState<T>(string SettingName, T DefaultValue)
		{
			object SettingValue;
			bool Exists = ViewState.TryGetValue(SettingName, out SettingValue);
			if (!Exists) {
				SettingValue = null;
			}
			if (SettingValue == null) {
				SettingValue = DefaultValue;
			}
			return (T)SettingValue;
		}

		private bool IsDesignTime()
		{
			// Returns a constant false, so every DesignTime condition in the render methods comes
			// down to its RenderMode test alone.
			return false;
		}

		/// <summary>
		/// Alphabetical and CategorizedAlphabetical turn on sorting.
		/// Categorized and CategorizedAlphabetical turn on grouping.
		/// </summary>
		private bool IsAlphabetical()
		{
			bool IsAlphabetical = false;
			if (PropertySort == PropertySort.Alphabetical || PropertySort == PropertySort.CategorizedAlphabetical) {
				IsAlphabetical = true;
			}
			return IsAlphabetical;
		}

		private bool AreCategoriesGrouped()
		{
			bool AreCategoriesGrouped = false;
			// Categorized and CategorizedAlphabetical group; Alphabetical and any other value do
			// not. The same answer drives retrieval, GetGridEntries, table colors and the postback
			// rebuild check.
			if (PropertySort == PropertySort.Categorized || PropertySort == PropertySort.CategorizedAlphabetical) {
				AreCategoriesGrouped = true;
			}
			return AreCategoriesGrouped;
		}

		private PropertyBag GetRootCategories(TypeDescriptorProvider Provider, PropertyDescriptorCollection properties)
		{
			// Collects each distinct category of a browsable property once, then builds one
			// category entry per name.
			PropertyBag Categories = new PropertyBag();
			Dictionary<string, bool> CategoryNames = new Dictionary<string, bool>();
			foreach (PropertyDescriptor pd in properties) {
				if (pd.IsBrowsable) {
					string Category = pd.Category;
					if (!CategoryNames.ContainsKey(Category)) {
						CategoryNames.Add(Category, true);
					}
				}
			}
			foreach (string Category in CategoryNames.Keys) {
				// Every category entry uses the same "OxED8" descriptor taken from
				// mGridEntryAttributes; only its names differ.
				PropertyDescriptorCollection Props = Provider.GetProperties(mGridEntryAttributes);
				PropertyDescriptor pd = Props["OxED8"];
				// PropertyName and DisplayName are both the category name. RetrievePropertyEntries
				// later passes PropertyName as compareCategory, so it must equal the descriptor's
				// Category text exactly.
				PropertyEntry Pe = new PropertyEntry(pd, typeof(object), Category, Category);
				Categories.Add(Pe);
			}
			// Categories are sorted only in alphabetical modes; otherwise they stay in the order
			// the dictionary returns them.
			if (IsAlphabetical()) {
				Categories.SortPropertyEntries();
			}
			return Categories;
		}

		/// <summary>
		/// Builds one level of entries from the container's properties and recurses into expandable
		/// children. The parents map and the count are shared with every nested call, so the cycle
		/// guard and MaxPropertyCount act on the whole tree. The result is null when nothing
		/// qualifies.
		/// </summary>
		private PropertyBag GetPropertyEntries(object container, Dictionary<object, bool> parents, ref int count, int depth, TypeDescriptorProvider Provider, PropertyDescriptorCollection properties, string compareCategory)
		{
			PropertyBag PropertyEntries = new PropertyBag();
			foreach (PropertyDescriptor pd in properties) {
				// Checked before each property, so the limit is never exceeded. With a limit of 3
				// and count already 3, 3+1>3 stops the level, and every outer level stops at its
				// next property too.
				if (mMaxPropertyCount > 0 && count + 1 > mMaxPropertyCount) {
					break;
				}
				// Nested calls pass compareCategory as null, so Category stays null and null==null
				// lets every property through; only root calls with a category name filter.
				string Category = null;
				if (compareCategory != null) {
					Category = pd.Category;
				}
				if (Category == compareCategory && pd.IsBrowsable) {
					// The value is read before any filtering, because it is needed both for the
					// cycle check and for expansion.
					object Child = pd.GetValue(container);
					if (Child != null) {
						bool InStack;
						// An entry of true marks an object on the current recursion path, and such
						// a property is skipped to avoid infinite nesting. Entries of false mark
						// objects already finished, so the same object can still appear under
						// sibling properties. Lookups use Equals, so an equal-valued object on the
						// path also counts.
						bool Exists = parents.TryGetValue(Child, out InStack);
						if (Exists) {
							if (InStack) {
								continue;
							}
						}
					}

					// The container's runtime type, not the declaring type, is stored on the entry
					// and later passed to OverrideUpdateError handlers.
					Type type = container.GetType();
					string PropertyName = pd.Name;
					string DisplayName = pd.DisplayName;
					PropertyEntry Pe = new PropertyEntry(pd, type, PropertyName, DisplayName);
					// A handler may rewrite the entry's settings. Clearing IsBrowsable drops the
					// entry before it is counted, so dropped entries do not use up
					// MaxPropertyCount.
					if (OverridePropertyAttributes != null) {
						OverridePropertyAttributes(this, Pe);
						if (!Pe.IsBrowsable) {
							continue;
						}
					}
					// Only kept entries are counted; skipped cycles, other categories and hidden
					// entries are not.
					count = count + 1;
					TypeConverter type_converter = pd.Converter;
					// A reference comparison; a property that returns the root object itself is
					// shown but never expanded, since the root is not in the parents map.
					if (Child != null && Child != mSelectedObject) {
						// At depth d, children are built only while d+1 is below the limit. With a
						// limit of 1, no property is expanded; with 10, depth 8 still builds depth
						// 9, but depth 9 stops because 10<10 is false.
						if (mMaxPropertyDepth < 1 || depth + 1 < mMaxPropertyDepth) {
							// Only converters that report property support make a row expandable;
							// if all of the child's properties are filtered out, Subproperties
							// stays null and the row renders as a plain value.
							bool AreSubpropertiesSupported = type_converter.GetPropertiesSupported();
							if (AreSubpropertiesSupported) {
								// The child is marked on-path for the recursive call and then
								// marked finished, so only true ancestors block nesting.
								parents[Child] = true;
								PropertyDescriptorCollection ChildProperties = Provider.GetProperties(Child);
								Pe.Subproperties = GetPropertyEntries(Child, parents, ref count, depth + 1, Provider, ChildProperties, null);
								parents[Child] = false;
							}
						}
					}
					// The entry is added whether or not it gained subproperties; dropdown
					// collection below does not depend on expansion.
					PropertyEntries.Add(Pe);
					// Only the first property of a given lookup type builds the list; later
					// properties of that type reuse the cached entry, including its system-color
					// filtering.
					bool AreStandardValuesSupported = type_converter.GetStandardValuesSupported();
					if (AreStandardValuesSupported) {
						Type RealType = pd.PropertyType;
						Type lookup_type = ConverterTypeCatalog.GetLookupType(RealType, type_converter);
						EntryDropdown Entry;
						bool Found = mDropdowns.TryGetValue(lookup_type, out Entry);
						if (!Found) {
							ICollection SupportedValues = null;
							try {
								SupportedValues = type_converter.GetStandardValues();
							}
							catch (NullReferenceException) {
								// some converters cannot supply standard values without a context
							}
							// A null or empty list is not cached, so the next property of the same
							// lookup type tries GetStandardValues again.
							if (SupportedValues != null && SupportedValues.Count > 0) {
								bool ExcludeSystemColors = false;
								// System colors are filtered only for properties declared as Color
								// and only while ShowSystemColors is false.
								if (RealType == typeof(Color) && !ShowSystemColors) {
									ExcludeSystemColors = true;
								}
								StringBuilder Csv = new StringBuilder("");
								bool HasCommas = false;
								foreach (object SupportedValue in SupportedValues) {
									// Each value goes through the same converter used for editing,
									// in invariant form, so the text can be converted back by
									// ConvertFromInvariantString.
									string Name = type_converter.ConvertToInvariantString(SupportedValue);
									int OriginalLength = Name.Length;
									// Literal commas would break the comma-separated list, so they
									// become the "{comma}" marker; for example "1,2" is stored as
									// "1{comma}2", and HasCommas records this so LookupAndSet and
									// the client can restore them.
									Name = Name.Replace(",", "{comma}");
									if (Name.Length != OriginalLength) {
										HasCommas = true;
									}
									// The system-color test runs on the already-escaped name and
									// drops the value before any separator is written, so no empty
									// list items appear.
									if (ExcludeSystemColors) {
										bool IsSystemColorName = ConverterTypeCatalog.IsSystemColorName(Name);
										if (IsSystemColorName) {
											continue;
										}
									}
									// A separator goes only between items, giving text like
									// "Red,Green,Blue".
									if (Csv.Length > 0) {
										Csv.Append(",");
									}
									Csv.Append(Name);
								}
								string CsvString = Csv.ToString();
								Entry = new EntryDropdown(CsvString, HasCommas);
								mDropdowns.Add(lookup_type, Entry);
							}
						}
					}
				}
			}
			// Sorting happens after all entries at this level are collected; each nested level is
			// sorted in its own call.
			if (IsAlphabetical()) {
				PropertyEntries.SortPropertyEntries();
			}
			// An empty bag becomes null. Callers treat null Subproperties as a leaf row, and
			// RetrievePropertyEntries drops categories that end up null.
			if (PropertyEntries.Count == 0) {
				PropertyEntries = null;
			}
			return PropertyEntries;
		}

		/// <summary>
		/// Collects the control's own Font settings into a child scripting object under "Font"; the
		/// font names are joined with commas into one string.
		/// </summary>
		private void AddFontAttributes(EntryScripting scripting)
		{
			EntryScripting FontScripting = scripting.CreateChild();
			FontScripting.AddBoolean("Bold", Font.Bold, false);
			FontScripting.AddBoolean("Italic", Font.Italic, false);
			FontScripting.AddString("Names", string.Join(",", Font.Names), null);
			FontScripting.AddBoolean("Overline", Font.Overline, false);
			FontScripting.AddString("Size", Font.Size, null);
			FontScripting.AddBoolean("Strikeout", Font.Strikeout, false);
			FontScripting.AddBoolean("Underline", Font.Underline, false);
			scripting.AddObject("Font", FontScripting);
		}

		/// <summary>
		/// Collects the control's appearance settings that AssembleControlProperties writes into a
		/// hidden span for the client.
		/// </summary>
		private void AddControlAttributes(EntryScripting scripting)
		{
			scripting.AddString("AccessKey", AccessKey, null);
			scripting.AddColor("BackColor", BackColor);
			scripting.AddColor("BorderColor", BorderColor);
			scripting.AddString("BorderStyle", BorderStyle.ToString(), "NotSet");
			scripting.AddString("BorderWidth", BorderWidth, null);
			scripting.AddBoolean("Enabled", Enabled, true);
			AddFontAttributes(scripting);
			scripting.AddColor("ForeColor", ForeColor);
			scripting.AddString("Height", Height, null);
			scripting.AddString("ToolTip", ToolTip, null);
			scripting.AddString("Width", Width, null);
		}

		/// <summary>
		/// Maps an ImageType to its configured URL and a fallback name. A URL produces an img
		/// element with a resolved src; an empty URL produces a div with class prefix+Name+"Image".
		/// For example, Collapsed without a URL and prefix "cwpg" writes a div with class
		/// "cwpgPlusImage" and data-iwpgcg="plus". An unmatched type writes nothing.
		/// </summary>
		private void WriteImage(EntryBuilder builder, ImageType type, string onclick, string display)
		{
			string ImageUrl = null;
			string ImageName = null;
			switch (type) {
				case ImageType.Collapsed: {
					ImageUrl = CollapsedImageUrl;
					ImageName = "Plus";
					break;
				}
				case ImageType.Expanded: {
					ImageUrl = ExpandedImageUrl;
					ImageName = "Minus";
					break;
				}
				case ImageType.Dropdown: {
					ImageUrl = DropdownImageUrl;
					ImageName = "Arrow";
					break;
				}
				case ImageType.Picker: {
					ImageUrl = PickerImageUrl;
					ImageName = "Ellipsis";
					break;
				}
				case ImageType.Changed: {
					ImageUrl = ChangedImageUrl;
					ImageName = "Dirty";
					break;
				}
				case ImageType.Error: {
					ImageUrl = ErrorImageUrl;
					ImageName = "Exclamation";
					break;
				}
			}
			if (ImageName != null) {
				string ImageKey = ImageName.ToLower();
				if (!string.IsNullOrEmpty(ImageUrl)) {
					builder.Append("<img alt=\"\"");
				}
				else {
					builder.Append("<div class=\"");
					WriteClassPrefix(builder);
					builder.Append(ImageName);
					builder.Append("Image\"");
				}
				builder.Append(" data-iwpgcg=\"");
				builder.Append(ImageKey);
				builder.Append("\"");
				// The click handler is optional; hidden template images pass null.
				if (onclick != null) {
					builder.Append(" onclick=\"");
					builder.Append(onclick);
					builder.Append("\"");
				}
				if (!string.IsNullOrEmpty(ImageUrl)) {
					builder.Append(" src=\"");
					builder.Append(ResolveUrl(ImageUrl));
					builder.Append("\"");
				}
				// display is raw attribute text, such as a display:none style or a spliced script
				// expression. ObjectValues mode drops it.
				if (display != null) {
					if (RenderMode == RenderMode.Complete) {
						builder.Append(display);
					}
					else if (RenderMode == RenderMode.IncludeScript) {
						// In script mode the text is a GetInsideExpression splice, so escaping is
						// switched off to let its quotes close and reopen the document.write
						// string literal.
						builder.SetEscaping(false);
						builder.Append(display);
						builder.SetEscaping(true);
					}
				}
				// The element is closed the same way it was opened: a self-closing img or an empty
				// div.
				if (!string.IsNullOrEmpty(ImageUrl)) {
					builder.Append(" />");
				}
				else {
					builder.Append("></div>");
				}
			}
		}

		/// <summary>
		/// Produces text that ends the current script string literal, concatenates a run-time value
		/// and starts a new literal. ("iwpgYQ", false, true) gives "+iwpgVX.iwpgYQ+" and ("iwpgPL",
		/// true, true) gives "+iwpgUN(iwpgVX.iwpgPL)+". iwpgVX is the parsed settings object
		/// declared by AssembleScriptOpener; fromObject false refers to its local arrays instead.
		/// </summary>
		private string GetInsideExpression(string expression, bool encode, bool fromObject)
		{
			StringBuilder sb = new StringBuilder("");
			sb.Append("\"+");
			if (encode) {
				sb.Append("iwpgUN(");
			}
			if (fromObject) {
				sb.Append("iwpgVX.");
			}
			sb.Append(expression);
			if (encode) {
				sb.Append(")");
			}
			sb.Append("+\"");
			return sb.ToString();
		}

		/// <summary>
		/// Writes a splice with escaping off, then turns escaping back on for the markup that
		/// follows.
		/// </summary>
		private void WriteInside(EntryBuilder builder, string expression, bool encode, bool fromObject)
		{
			builder.SetEscaping(false);
			string Expression = GetInsideExpression(expression, encode, fromObject);
			builder.Append(Expression);
			builder.SetEscaping(true);
		}

		/// <summary>
		/// Opens a run-time conditional inside the script string: the output is "+(cond?" and the
		/// markup written next becomes the true branch. It must be paired with WriteInsideEnd.
		/// Pairs can nest, as AssembleErrorDescription shows.
		/// </summary>
		private void WriteInsideIf(EntryBuilder builder, string condition, bool fromObject)
		{
			builder.SetEscaping(false);
			builder.Append("\"+(");
			if (fromObject) {
				builder.Append("iwpgVX.");
			}
			builder.Append(condition);
			builder.Append("?\"");
			builder.SetEscaping(true);
		}

		/// <summary>
		/// Closes a WriteInsideIf with an empty false branch and reopens the string literal, so
		/// "+(x?"A":"")+" writes A only when x is truthy.
		/// </summary>
		private void WriteInsideEnd(EntryBuilder builder)
		{
			builder.SetEscaping(false);
			builder.Append("\":\"\")+\"");
			builder.SetEscaping(true);
		}

		/// <summary>
		/// Complete writes the literal prefix, IncludeScript splices iwpgYQ from the settings, and
		/// ObjectValues writes nothing.
		/// </summary>
		private void WriteClassPrefix(EntryBuilder builder)
		{
			if (RenderMode == RenderMode.Complete) {
				builder.Append(CustomClassPrefix);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgYQ", false, true);
			}
		}

		/// <summary>
		/// Complete uses the builder's attribute form. IncludeScript writes the style attribute
		/// itself with escaping off, because the values may contain spliced expressions; an empty
		/// style writes nothing.
		/// </summary>
		private void WriteStyle(EntryBuilder builder, StyleBuilder style)
		{
			if (RenderMode == RenderMode.Complete) {
				string StyleAttribute = style.ToStyleAttribute();
				builder.Append(StyleAttribute);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				string StyleText = style.ToStyleString();
				if (StyleText.Length > 0) {
					builder.Append(" ");
					builder.Append("style");
					builder.Append("=\"");
					builder.SetEscaping(false);
					builder.Append(StyleText);
					builder.SetEscaping(true);
					builder.Append("\"");
				}
			}
		}

		/// <summary>
		/// Emits the start of a per-instance function named after ClientID. The function reads the
		/// hidden settings span that AssembleSettings writes, parses it as JSON into iwpgVX, and
		/// turns the compressed flag strings into local arrays: iwpgGX from hides, iwpgOS from
		/// expands, iwpgBO from has-errors, iwpgPW from errors and iwpgFV from updates. It ends
		/// inside an open document.write string literal, with escaping on.
		/// </summary>
		private void AssembleScriptOpener(EntryBuilder builder)
		{
			string function_name = string.Format("{0}_Render()", ClientID);
			string settings_id = string.Format("{0}_iwpgHZ", ClientID);
			builder.Append("/*! Copyright (c) 2000-2024 Norsarex, Inc. */");
			builder.Append("\r\n");
			builder.Append("function ");
			builder.Append(function_name);
			builder.Append("{");
			builder.Append("var iwpgMU=document.getElementById(\"");
			builder.Append(settings_id);
			builder.Append("\");");
			// The span content was HTML-encoded by AssembleSettings, so it passes through iwpgRZ
			// before JSON.parse.
			builder.Append("var iwpgNK=iwpgRZ(iwpgMU.innerHTML);");
			builder.Append("var iwpgVX=JSON.parse(iwpgNK);");
			builder.Append("var iwpgWH=(iwpgVX.iwpgGI!=\"0\");");
			builder.Append("var iwpgGX=iwpgQY(iwpgVX.iwpgJT);");
			builder.Append("var iwpgOS=iwpgQY(iwpgVX.iwpgIW);");
			// The two iwpgEC calls build per-row display strings from the expand flags, one for
			// the collapsed image and one for the expanded image; AssembleHelperProperties indexes
			// them as iwpgAY[count] and iwpgSE[count].
			builder.Append("var iwpgAY=iwpgEC(iwpgOS,\"\",\"");
			// Escaping is inverted here: the style text is written as escaped content inside a
			// script string argument, while the surrounding function text is written raw.
			builder.SetEscaping(true);
			builder.Append(" style=\"display:none;\"");
			builder.SetEscaping(false);
			builder.Append("\");");
			builder.Append("var iwpgSE=iwpgEC(iwpgOS,\"");
			builder.SetEscaping(true);
			builder.Append(" style=\"display:none;\"");
			builder.SetEscaping(false);
			builder.Append("\",\"\");");
			builder.Append("var iwpgBO=iwpgQY(iwpgVX.iwpgBU);");
			builder.Append("var iwpgPW=iwpgQY(iwpgVX.iwpgPO);");
			// Per-row name colors: rows flagged in the errors array get the error color, the rest
			// "inherit".
			builder.Append("var iwpgWW=iwpgEC(iwpgPW,\"");
			builder.Append("inherit");
			builder.Append("\",iwpgVX.iwpgFP);");
			builder.Append("var iwpgFV=iwpgQY(iwpgVX.iwpgEU);");
			// The error count and the description length feed the two nested conditions in
			// AssembleErrorDescription.
			builder.Append("var iwpgHC=iwpgVX.iwpgVD.toString();");
			builder.Append("var iwpgCI=iwpgVX.iwpgOU.length;");
			// Everything written after this call becomes the content of this string literal until
			// AssembleRenderCloser closes it.
			builder.Append("document.write(\"");
			builder.SetEscaping(true);
		}

		/// <summary>
		/// Closes the document.write literal and the function, then calls the function at once, so
		/// the markup is written where the script runs.
		/// </summary>
		private void AssembleRenderCloser(EntryBuilder builder)
		{
			string function_name = string.Format("{0}_Render()", ClientID);
			builder.SetEscaping(false);
			builder.Append("\");");
			builder.Append("}");
			builder.Append(function_name);
			builder.Append(";");
		}

		/// <summary>
		/// Starts the output for each mode. Complete and ObjectValues begin with the version text,
		/// while IncludeScript begins the script wrapper. Complete and IncludeScript then open two
		/// divs, and AssembleEndControl closes both.
		/// </summary>
		private void AssembleRenderOpener(EntryBuilder builder)
		{
			bool DesignTime = IsDesignTime();
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues || DesignTime) {
				builder.Append("\r\n");
				string AboutInfo = mAbout.GetVersionInfo(true);
				builder.Append(AboutInfo);
				builder.Append("\r\n");
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				AssembleScriptOpener(builder);
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript || DesignTime) {
				builder.Append("<div");
				builder.Append(" class=\"cwpgReset\"");
				builder.Append(">");
				if (!DesignTime) {
					builder.Append("<div class=\"");
					WriteClassPrefix(builder);
					builder.Append("Control\" data-iwpgil=\"true\" id=\"");
					builder.Append(ClientID);
					builder.Append("\">");
				}
			}
			else if (RenderMode == RenderMode.ObjectValues) {
				// ObjectValues output is only data: settings, values, expand state and control
				// properties, each in its own hidden span, later read by the separately loaded
				// script.
				AssembleSettings(builder);
				AssembleValues(builder);
				AssembleExpandState(builder);
				AssembleControlProperties(builder);
			}
		}

		/// <summary>
		/// Writes the visible shell: a floating block with two empty divs (the second focusable and
		/// handling key presses), then the scroll container with the client settings as data
		/// attributes, then a visible loading table. It ends by opening a hidden second table that
		/// AssembleHelperProperties fills and AssembleHelper closes, so those calls must follow in
		/// that order.
		/// </summary>
		private void AssembleControl(EntryBuilder builder)
		{
			builder.Append("<div style=\"float:left;\">");
			string Id = string.Format("{0}_iwpgKB", ClientID);
			builder.Append("<div");
			builder.Append(" id=\"");
			builder.Append(Id);
			builder.Append("\">");
			builder.Append("</div>");
			Id = string.Format("{0}_iwpgQB", ClientID);
			builder.Append("<div");
			builder.Append(" id=\"");
			builder.Append(Id);
			// The tab index comes from the control in Complete mode and from the iwpgKT setting in
			// script mode.
			builder.Append("\" onkeydown=\"iwpgPP(this, event);\" tabindex=\"");
			if (RenderMode == RenderMode.Complete) {
				builder.AppendNumber(TabIndex);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgKT", false, true);
			}
			builder.Append("\">");
			builder.Append("</div>");
			builder.Append("</div>");
			Id = string.Format("{0}_iwpgXQ", ClientID);
			builder.Append("<div");
			builder.Append(" data-iwpgwa=\"");
			if (RenderMode == RenderMode.Complete) {
				string ContainerColorHtml = ColorTranslator.ToHtml(ContainerColor);
				builder.Append(ContainerColorHtml);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgVB", false, true);
			}
			builder.Append("\"");
			builder.Append(" data-iwpgva=\"");
			WriteClassPrefix(builder);
			builder.Append("\"");
			builder.Append(" data-iwpgke=\"");
			if (RenderMode == RenderMode.Complete) {
				string ErrorColorHtml = ColorTranslator.ToHtml(ErrorColor);
				builder.Append(ErrorColorHtml);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgFP", false, true);
			}
			builder.Append("\"");
			builder.Append(" data-iwpgur=\"");
			if (RenderMode == RenderMode.Complete) {
				string EncodedHelpLinkText = StringUtilities.HtmlEncode(HelpLinkText);
				builder.Append(EncodedHelpLinkText);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgPL", true, true);
			}
			builder.Append("\"");
			// The flags written next carry UpdateMode: data-iwpgrs is true only for AllProperties
			// and data-iwpgjn only for None.
			builder.Append(" data-iwpgch=\"true\"");
			builder.Append(" data-iwpgrs=\"");
			if (RenderMode == RenderMode.Complete) {
				bool AllProperties = UpdateMode == UpdateMode.AllProperties;
				builder.AppendBoolean(AllProperties);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgCJ", false, true);
			}
			builder.Append("\"");
			builder.Append(" data-iwpgjn=\"");
			if (RenderMode == RenderMode.Complete) {
				bool NoProperties = UpdateMode == UpdateMode.None;
				builder.AppendBoolean(NoProperties);
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgSY", false, true);
			}
			builder.Append("\"");
			builder.Append(" class=\"");
			WriteClassPrefix(builder);
			builder.Append("Container\" id=\"");
			builder.Append(Id);
			builder.Append("\" onscroll=\"iwpgWK();\"");
			StyleBuilder style = new StyleBuilder();
			string ContainerBackColor = null;
			if (RenderMode == RenderMode.Complete) {
				// ColorTranslator.ToHtml returns an empty string for Color.Empty, so an unset
				// BackColor falls back to white.
				ContainerBackColor = ColorTranslator.ToHtml(BackColor);
				if (string.IsNullOrEmpty(ContainerBackColor)) {
					ContainerBackColor = "white";
				}
				style.Add("background-color", ContainerBackColor);
				// Overflow depends on which dimensions are set: both give overflow:auto, only
				// Width gives overflow-x, only Height gives overflow-y, and neither adds no
				// overflow rule. Script mode always writes both axes, and AssembleSettings
				// supplies "auto" or "visible" to match.
				bool HorizontalScrollSet = !string.IsNullOrEmpty(Width);
				bool VerticalScrollSet = !string.IsNullOrEmpty(Height);
				if (HorizontalScrollSet && VerticalScrollSet) {
					style.Add("overflow", "auto");
				}
				else if (HorizontalScrollSet) {
					style.Add("overflow-x", "auto");
				}
				else if (VerticalScrollSet) {
					style.Add("overflow-y", "auto");
				}
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				ContainerBackColor = GetInsideExpression("iwpgZV", false, true);
				style.Add("background-color", ContainerBackColor);
				string ScrollX = GetInsideExpression("iwpgZE", false, true);
				style.Add("overflow-x", ScrollX);
				string ScrollY = GetInsideExpression("iwpgDB", false, true);
				style.Add("overflow-y", ScrollY);
			}
			WriteStyle(builder, style);
			builder.Append(">");
			Id = string.Format("{0}_iwpgLT", ClientID);
			builder.Append("<table class=\"");
			WriteClassPrefix(builder);
			builder.Append("Table\" id=\"");
			builder.Append(Id);
			builder.Append("\"");
			style.Clear();
			// With grouping, the table takes the category colors. Without grouping, it takes the
			// container background and ForeColor, defaulting to black.
			if (RenderMode == RenderMode.Complete) {
				bool CategoriesGrouped = AreCategoriesGrouped();
				if (CategoriesGrouped) {
					style.AddColor("background-color", CategoryBackColor);
					style.AddColor("color", CategoryForeColor);
				}
				else {
					string TableForeColor = ColorTranslator.ToHtml(ForeColor);
					if (string.IsNullOrEmpty(TableForeColor)) {
						TableForeColor = "black";
					}
					style.Add("background-color", ContainerBackColor);
					style.Add("color", TableForeColor);
				}
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				string TableBackColor = GetInsideExpression("iwpgJC", false, true);
				style.Add("background-color", TableBackColor);
				string TableForeColor = GetInsideExpression("iwpgXI", false, true);
				style.Add("color", TableForeColor);
			}
			WriteStyle(builder, style);
			builder.Append(">");
			builder.Append("<tr>");
			builder.Append("<td class=\"");
			WriteClassPrefix(builder);
			builder.Append("Loading\">");
			builder.Append("&nbsp;");
			if (RenderMode == RenderMode.Complete) {
				// An empty LoadingText leaves the cell with just its two non-breaking spaces.
				if (!string.IsNullOrEmpty(LoadingText)) {
					string EncodedLoadingText = StringUtilities.HtmlEncode(LoadingText);
					builder.Append(EncodedLoadingText);
				}
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				WriteInside(builder, "iwpgZY", true, true);
			}
			builder.Append("&nbsp;");
			builder.Append("</td>");
			builder.Append("</tr>");
			builder.Append("</table>");
			// This second table is hidden and stays open; the property rows are written into it
			// next.
			Id = string.Format("{0}_iwpgVK", ClientID);
			builder.Append("<table class=\"");
			WriteClassPrefix(builder);
			builder.Append("Table\" id=\"");
			builder.Append(Id);
			builder.Append("\"");
			style.Clear();
			style.Add("display", "none");
			WriteStyle(builder, style);
			builder.Append(">");
		}

		/// <summary>
		/// Returns "" for a null default. Color defaults use ColorTranslator.ToHtml, so Color.Red
		/// becomes "Red", while other types use ToString.
		/// </summary>
		private string GetDefaultValueText(PropertyEntry entry)
		{
			string DefaultText = "";
			if (entry.DefaultValue != null) {
				if (entry.DefaultValue is Color) {
					Color DefaultColor = (Color)entry.DefaultValue;
					DefaultText = ColorTranslator.ToHtml(DefaultColor);
				}
				else {
					DefaultText = entry.DefaultValue.ToString();
				}
			}
			return DefaultText;
		}

		/// <summary>
		/// Run-length encodes one boolean per row, in the same depth-first pre-order used to number
		/// rows in AssembleHelperProperties. Runs alternate and begin with false, and current and
		/// count carry across recursion. For flags F,F,T,T,T,F the runs are 2,3,1; a first row that
		/// is true produces a leading 0.
		/// </summary>
		private void CompressFlags(StringBuilder compressed, CompressedType kind, ref bool current, ref int count, PropertyEntry parent, PropertyBag properties)
		{
			foreach (PropertyEntry Pe in properties) {
				bool flag = false;
				switch (kind) {
					// A row is hidden when its immediate parent is collapsed; top-level rows,
					// whose parent is null, never are.
					case CompressedType.Hides: {
						if (parent != null && !parent.IsExpanded) {
							flag = true;
						}
						break;
					}
					case CompressedType.Expands: {
						flag = Pe.IsExpanded;
						break;
					}
					case CompressedType.HasErrors: {
						flag = Pe.HasError;
						break;
					}
					case CompressedType.Errors: {
						flag = Pe.IsErrored;
						break;
					}
					case CompressedType.Updates: {
						flag = Pe.IsUpdated;
						break;
					}
				}
				// A flag equal to the current one extends the run. A change emits the finished
				// run's length and starts a new run of 1.
				if (flag == current) {
					count = count + 1;
				}
				else {
					// The first emitted run gets no leading comma; for example T,F emits "0" here,
					// then ",1" on the change, and GetCompressedFlags appends the final ",1",
					// giving "0,1,1".
					if (compressed.Length > 0) {
						compressed.Append(",");
					}
					compressed.Append(count);
					current = flag;
					count = 1;
				}
				// Children are visited right after their parent, which keeps indexes aligned with
				// the row order.
				if (Pe.Subproperties != null) {
					CompressFlags(compressed, kind, ref current, ref count, Pe, Pe.Subproperties);
				}
			}
		}

		/// <summary>
		/// The trailing run is always appended, so an empty or null tree yields "0".
		/// </summary>
		private string GetCompressedFlags(CompressedType kind)
		{
			StringBuilder compressed = new StringBuilder("");
			bool current = false;
			int count = 0;
			if (mPropertyEntries != null) {
				CompressFlags(compressed, kind, ref current, ref count, null, mPropertyEntries);
			}
			// Without this the last run, which CompressFlags never emits itself, would be lost.
			if (compressed.Length > 0) {
				compressed.Append(",");
			}
			compressed.Append(count);
			return compressed.ToString();
		}

		/// <summary>
		/// Writes one table row per entry depth-first. count is the row index shared with
		/// CompressFlags, so iwpgGX[count], iwpgBO[count] and the other arrays describe this same
		/// row. level sets the indentation, and parent decides whether the row starts hidden.
		/// </summary>
		private void AssembleHelperProperties(EntryBuilder builder, ref int count, int level, PropertyEntry parent, PropertyBag properties)
		{
			foreach (PropertyEntry props in properties) {
				string Condition;
				// Rows under a collapsed parent get data-iwpgns. Complete decides this now; script
				// mode decides it from iwpgGX at run time.
				builder.Append("<tr");
				if (RenderMode == RenderMode.Complete) {
					if (parent != null && !parent.IsExpanded) {
						builder.Append(" data-iwpgns=\"true\"");
					}
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					Condition = string.Format("iwpgGX[{0}]", count);
					WriteInsideIf(builder, Condition, false);
					builder.Append(" data-iwpgns=\"true\"");
					WriteInsideEnd(builder);
				}
				// Category rows take the category colors on the row itself; other rows get no row
				// style.
				StyleBuilder style = new StyleBuilder();
				if (props.IsCategory) {
					if (RenderMode == RenderMode.Complete) {
						style.AddColor("background-color", CategoryBackColor);
						style.AddColor("color", CategoryForeColor);
					}
					else if (RenderMode == RenderMode.IncludeScript) {
						string RowBackColor = GetInsideExpression("iwpgJC", false, true);
						style.Add("background-color", RowBackColor);
						string RowForeColor = GetInsideExpression("iwpgXI", false, true);
						style.Add("color", RowForeColor);
					}
					WriteStyle(builder, style);
				}
				builder.Append(">"); // <tr
				builder.Append("<td class=\"");
				WriteClassPrefix(builder);
				builder.Append("Name"); // <td class=cwpgName
				if (props.IsCategory) {
					builder.Append(" ");
					WriteClassPrefix(builder);
					builder.Append("Category"); // <td class=cwpgName cwpgCategory
				}
				builder.Append("\"");
				// The real property name is written only when it differs from the display text, so
				// the client can still address the property.
				if (props.PropertyName != props.DisplayName) {
					string EncodedName = StringUtilities.HtmlEncode(props.PropertyName);
					builder.Append(" data-iwpgez=\"");
					builder.Append(EncodedName);
					builder.Append("\"");
				}
				if (props.IsCategory) {
					builder.Append(" data-iwpgux=\"true\"");
				}
				// Description and help-link attributes are written only when the help pane exists.
				// In script mode they are always emitted but wrapped in a run-time check of
				// iwpgWH.
				if (HelpRowCount > 0 || RenderMode == RenderMode.IncludeScript) {
					if (RenderMode == RenderMode.IncludeScript) {
						WriteInsideIf(builder, "iwpgWH", false);
					}
					if (props.IsCategory) {
						builder.Append(" data-iwpgqj=\"");
						if (RenderMode == RenderMode.Complete) {
							string EncodedDescription = StringUtilities.HtmlEncode(CategoryDescription);
							builder.Append(EncodedDescription);
						}
						else if (RenderMode == RenderMode.IncludeScript) {
							WriteInside(builder, "iwpgKF", true, true);
						}
						builder.Append("\"");
					}
					else {
						string Description;
						// License notice rows take a fixed text chosen by ProViewIndicatorBit and
						// passed through LookupFieldNames.ShiftDown, instead of the descriptor's
						// description.
						if (props.IsLicenseEntry) {
							if (LookupFieldNames.ProViewIndicatorBit == 0) {
								Description = LookupFieldNames.ShiftDown("Uijt!tpguxbsf!jt!gps!uif!qvsqptf!pg!fwbmvbujpo!pomz-!boe!dboopu!cf!vtfe!jo!qspevdujpo!fowjsponfout/");
							}
							else {
								Description = LookupFieldNames.ShiftDown("Zpvs!tpguxbsf!mjdfotf!jt!opu!bwbjmbcmf/!Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm!gps!npsf!jogpsnbujpo/");
							}
						}
						else {
							Description = props.Description;
						}
						if (!string.IsNullOrEmpty(Description)) {
							string EscapedDescription = StringUtilities.HtmlEncode(Description);
							builder.Append(" data-iwpgqj=\"");
							builder.Append(EscapedDescription);
							builder.Append("\"");
						}
					}
					// The help link is written whenever present and is HTML-encoded like all
					// attribute text here.
					string HelpLink = props.HelpLink;
					if (!string.IsNullOrEmpty(HelpLink)) {
						string EscapedHelpLink = StringUtilities.HtmlEncode(HelpLink);
						builder.Append(" data-iwpglg=\"");
						builder.Append(EscapedHelpLink);
						builder.Append("\"");
					}
					if (RenderMode == RenderMode.IncludeScript) {
						WriteInsideEnd(builder);
					}
				}
				// data-iwpgrx marks rows whose descendants hold errors (set by PropagateErrors),
				// not rows that failed themselves.
				if (RenderMode == RenderMode.Complete) {
					if (props.HasError) {
						builder.Append(" data-iwpgrx=\"true\"");
					}
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					Condition = string.Format("iwpgBO[{0}]", count);
					WriteInsideIf(builder, Condition, false);
					builder.Append(" data-iwpgrx=\"true\"");
					WriteInsideEnd(builder);
				}
				builder.Append(" onclick=\"iwpgWT(this);\"");
				// The indent is 16 pixels per level, plus 16 for rows without children so they
				// line up past the expander image. A level 1 leaf gets 32px; a level 0 row with
				// children gets none, and no text-indent is written.
				int style_indent = level * 16;
				if (props.Subproperties == null) {
					style_indent = style_indent + 16;
				}
				style.Clear();
				// Read-only leaves use ReadOnlyColor in every mode. Otherwise Complete colors
				// failed rows with ErrorColor, and script mode takes the color from iwpgWW.
				if (props.IsReadOnly && !props.IsCategory && props.Subproperties == null) {
					style.AddColor("color", ReadOnlyColor);
				}
				else if (RenderMode == RenderMode.Complete) {
					if (props.IsErrored) {
						style.AddColor("color", ErrorColor);
					}
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					Condition = string.Format("iwpgWW[{0}]", count);
					string NameColor = GetInsideExpression(Condition, false, false);
					style.Add("color", NameColor);
				}
				if (style_indent > 0) {
					style.AddPixels("text-indent", style_indent);
				}
				WriteStyle(builder, style);
				builder.Append(">"); // <td
				// Both expander images are written, and the one that does not match the current
				// state is hidden with display:none; in script mode the iwpgAY and iwpgSE strings
				// decide this at run time.
				if (props.Subproperties != null) {
					string DisplayCollapsed = null;
					string DisplayExpanded = null;
					if (RenderMode == RenderMode.Complete) {
						DisplayCollapsed = props.IsExpanded ? " style=\"display:none;\"" : "";
						DisplayExpanded = props.IsExpanded ? "" : " style=\"display:none;\"";
					}
					else if (RenderMode == RenderMode.IncludeScript) {
						Condition = string.Format("iwpgAY[{0}]", count);
						DisplayCollapsed = GetInsideExpression(Condition, false, false);
						Condition = string.Format("iwpgSE[{0}]", count);
						DisplayExpanded = GetInsideExpression(Condition, false, false);
					}
					WriteImage(builder, ImageType.Collapsed, "iwpgOV(this);", DisplayCollapsed);
					WriteImage(builder, ImageType.Expanded, "iwpgKA(this);", DisplayExpanded);
				}
				string Display = StringUtilities.HtmlEncode(props.DisplayName);
				builder.Append(Display);
				builder.Append("</td>"); // <td
				builder.Append("<td class=\"");
				WriteClassPrefix(builder);
				builder.Append("Value"); // <td class=cwpgValue
				if (props.IsCategory) {
					builder.Append(" ");
					WriteClassPrefix(builder);
					builder.Append("Category"); // <td class=cwpgValue cwpgCategory
				}
				builder.Append("\"");
				// In Complete an updated row never also gets error markers, because of the
				// else-if; script mode tests each flag on its own.
				if (RenderMode == RenderMode.Complete) {
					if (props.IsUpdated) {
						builder.Append(" data-iwpgaw=\"true\"");
					}
					else if (props.IsErrored) {
						if (!ShowErrorImages) {
							builder.Append(" data-iwpgwc=\"true\"");
						}
						builder.Append(" data-iwpgxx=\"true\"");
					}
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					Condition = string.Format("iwpgFV[{0}]", count);
					WriteInsideIf(builder, Condition, false);
					builder.Append(" data-iwpgaw=\"true\"");
					WriteInsideEnd(builder);
					// The hide-error-image marker needs both a row error and ShowErrorImages being
					// false at run time.
					Condition = string.Format("iwpgPW[{0}]&&!iwpgVX.iwpgKQ", count);
					WriteInsideIf(builder, Condition, false);
					builder.Append(" data-iwpgwc=\"true\"");
					WriteInsideEnd(builder);
					Condition = string.Format("iwpgPW[{0}]", count);
					WriteInsideIf(builder, Condition, false);
					builder.Append(" data-iwpgxx=\"true\"");
					WriteInsideEnd(builder);
				}
				PropertyDescriptor pd_build = props.PropertyDescriptor;
				Type type_build = pd_build.PropertyType;
				// Read-only rows get neither a picker nor a dropdown.
				if (!props.IsReadOnly) {
					if (props.PickerStyle != PickerStyle.None) {
						string PickerStyleName = props.PickerStyle.ToString();
						builder.Append(" data-iwpggd=\"");
						builder.Append(PickerStyleName.ToLower());
						builder.Append("\"");
						mPickerOccurred = true;
					}
					// The dropdown link appears only if GetPropertyEntries cached a non-empty list
					// for this lookup type.
					TypeConverter type_converter = pd_build.Converter;
					bool AreStandardValuesSupported = type_converter.GetStandardValuesSupported();
					if (AreStandardValuesSupported) {
						Type lookup_type = ConverterTypeCatalog.GetLookupType(type_build, type_converter);
						EntryDropdown Entry;
						bool Found = mDropdowns.TryGetValue(lookup_type, out Entry);
						if (Found) {
							string DropdownId = ConverterTypeCatalog.GetIdForType(ClientID, lookup_type);
							builder.Append(" data-iwpgfj=\"");
							builder.Append(DropdownId);
							builder.Append("\"");
							bool IsExclusive = type_converter.GetStandardValuesExclusive();
							if (IsExclusive) {
								builder.Append(" data-iwpgya=\"true\"");
							}
							// ExtendedValue is set by LookupAndSet for key/value converters. It
							// holds the key, while Value holds the display text.
							string ExtendedValue = props.ExtendedValue;
							if (ExtendedValue != null) {
								if (props.IsColorMode) {
									builder.Append(" data-iwpggg=\"true\"");
								}
								else if (props.IsImageMode) {
									builder.Append(" data-iwpgok=\"true\"");
								}
								ExtendedValue = StringUtilities.HtmlEncode(ExtendedValue);
								builder.Append(" data-iwpgmz=\"");
								builder.Append(ExtendedValue);
								builder.Append("\"");
							}
							// Marks the cached list as referenced, so AssembleHelperEnumerables
							// writes its hidden span; lists used only by read-only rows are never
							// marked.
							Entry.UsesIds = true;
						}
					}
				}
				// Read-only and expandable rows are flagged so their value cell is not edited
				// directly.
				if (props.IsReadOnly || props.Subproperties != null) {
					builder.Append(" data-iwpgdq=\"true\"");
				}
				builder.Append(" onclick=\"iwpgHQ(this);\"");
				if (props.IsReadOnly && !props.IsCategory && props.Subproperties == null) {
					style.Clear();
					style.AddColor("color", ReadOnlyColor);
					WriteStyle(builder, style);
				}
				builder.Append(">"); // <td
				string DisplayValue = StringUtilities.HtmlEncode(props.Value);
				// Color properties and color-mode rows get a swatch before the text. Color mode
				// takes its name from the extended key instead of the display text, and an empty
				// name leaves the swatch without a background.
				if (type_build == typeof(Color) || props.IsColorMode) {
					style.Clear();
					string ColorName = DisplayValue;
					if (props.IsColorMode) {
						ColorName = props.ExtendedValue;
					}
					if (ColorName.Length > 0) {
						string html = ConverterTypeCatalog.GetHtmlForColorName(ColorName);
						style.Add("background-color", html);
					}
					builder.Append("<span class=\"");
					WriteClassPrefix(builder);
					builder.Append("Color\""); // <span class=cwpgColor
					WriteStyle(builder, style);
					builder.Append(">&nbsp;&nbsp;&nbsp;&nbsp;</span><span>&nbsp;</span>");
				}
				else if (props.IsImageMode) {
					string Source = props.ExtendedValue;
					// An empty source is replaced with a fixed inline data URI so the img element
					// always has a src.
					if (Source == "") {
						Source = "data:image/gif;base64,R0lGODlhAQABAIAAAAAAAAAAACH5BAEBAAAALAAAAAABAAEAAAICRAEAOw==";
					}
					builder.Append("<img alt=\"\" class=\"");
					WriteClassPrefix(builder);
					builder.Append("Image\" src=\"");
					builder.Append(Source);
					builder.Append("\" /><span>&nbsp;</span>");
				}
				builder.Append(DisplayValue);
				builder.Append("</td>"); // <td
				builder.Append("<td class=\"");
				WriteClassPrefix(builder);
				builder.Append("Icon"); // <td class=cwpgIcon
				if (props.IsCategory) {
					builder.Append(" ");
					WriteClassPrefix(builder);
					builder.Append("Category"); // <td class=cwpgIcon cwpgCategory
				}
				builder.Append("\" onclick=\"iwpgMS(this);\">");
				builder.Append("</td>"); // <td
				builder.Append("</tr>"); // <tr
				// The row count advances before recursion, matching the order
				// CompressFlags uses to index the client arrays.
				count = count + 1;
				if (props.Subproperties != null) {
					AssembleHelperProperties(builder, ref count, level + 1, props, props.Subproperties);
				}
			}
		}

		/// <summary>
		/// Builds a nested scripting object of property name to value, with leaves as strings and
		/// expandable entries as child objects. Key/value rows send their key instead of the
		/// display text.
		/// </summary>
		private void CollectObjectValues(EntryScripting scripting, PropertyBag properties)
		{
			foreach (PropertyEntry entry in properties) {
				if (entry.Subproperties == null) {
					string Value = entry.ExtendedValue;
					if (Value == null) {
						Value = entry.Value;
					}
					// Failed rows carry their error after a "{edesc}" marker; UpdateResultValue
					// stored the error message in Description, so the result looks like the posted
					// text, then "{edesc}", then the message.
					if (entry.IsErrored) {
						StringBuilder sb = new StringBuilder("");
						sb.Append(Value);
						sb.Append("{edesc}");
						sb.Append(entry.Description);
						Value = sb.ToString();
					}
					string DefaultText = GetDefaultValueText(entry);
					scripting.AddString(entry.PropertyName, Value, DefaultText);
				}
				else {
					EntryScripting ChildScripting = scripting.CreateChild();
					CollectObjectValues(ChildScripting, entry.Subproperties);
					scripting.AddObject(entry.PropertyName, ChildScripting);
				}
			}
		}

		/// <summary>
		/// Closes the table and container opened in AssembleControl, then writes the hidden
		/// separator and help pane when the pane is enabled (always, behind a run-time check, in
		/// script mode).
		/// </summary>
		private void AssembleHelper(EntryBuilder builder)
		{
			builder.Append("</table>");
			builder.Append("</div>"); // <div class=cwpgContainer>
			if (HelpRowCount > 0 || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideIf(builder, "iwpgWH", false);
				}
				string id = string.Format("{0}_iwpgVP", ClientID);
				builder.Append("<div class=\""); // <div class=cwpgSeparator>
				WriteClassPrefix(builder);
				builder.Append("Separator\" id=\"");
				builder.Append(id);
				builder.Append("\"");
				StyleBuilder style = new StyleBuilder();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("background-color", SeparatorColor);
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					string SeparatorBackColor = GetInsideExpression("iwpgAB", false, true);
					style.Add("background-color", SeparatorBackColor);
				}
				// Both help elements start hidden and are shown by the client.
				style.Add("display", "none");
				WriteStyle(builder, style);
				builder.Append(">");
				builder.Append("</div>");
				id = string.Format("{0}_iwpgDF", ClientID);
				builder.Append("<div class=\""); // <div class=cwpgHelp>
				WriteClassPrefix(builder);
				builder.Append("Help\" data-iwpgfx=\"");
				if (RenderMode == RenderMode.Complete) {
					// The row count is sent as a data attribute; in Complete a negative
					// HelpRowCount never reaches here because of the guard above.
					builder.AppendNumber(HelpRowCount);
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					WriteInside(builder, "iwpgGI", false, true);
				}
				builder.Append("\" id=\"");
				builder.Append(id);
				builder.Append("\"");
				style.Clear();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("background-color", HelpBackColor);
					style.AddColor("color", HelpForeColor);
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					string HelpBack = GetInsideExpression("iwpgZH", false, true);
					style.Add("background-color", HelpBack);
					string HelpFore = GetInsideExpression("iwpgOA", false, true);
					style.Add("color", HelpFore);
				}
				style.Add("display", "none");
				WriteStyle(builder, style);
				builder.Append(">");
				builder.Append("</div>");
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideEnd(builder);
				}
			}
		}

		/// <summary>
		/// Writes the shared dropdown popup once, just before the first referenced list, then one
		/// hidden span per referenced lookup type with its comma list. The span ids come from
		/// GetIdForType, the same source AssembleHelperProperties used for data-iwpgfj.
		/// </summary>
		private void AssembleHelperEnumerables(EntryBuilder builder)
		{
			bool AreEnumerablesAssembled = false;
			foreach (Type LookupType in mDropdowns.Keys) {
				EntryDropdown Entry = mDropdowns[LookupType];
				if (Entry.UsesIds) {
					if (!AreEnumerablesAssembled) {
						string DropdownsId = string.Format("{0}_iwpgAX", ClientID);
						builder.Append("<div class=\"");
						WriteClassPrefix(builder);
						builder.Append("Dropdown\" id=\"");
						builder.Append(DropdownsId);
						builder.Append("\"");
						StyleBuilder style = new StyleBuilder();
						if (RenderMode == RenderMode.Complete) {
							style.AddColor("background-color", DropdownBackColor);
							style.AddColor("color", DropdownForeColor);
						}
						else if (RenderMode == RenderMode.IncludeScript) {
							string DropdownBack = GetInsideExpression("iwpgXW", false, true);
							style.Add("background-color", DropdownBack);
							string DropdownFore = GetInsideExpression("iwpgIG", false, true);
							style.Add("color", DropdownFore);
						}
						style.Add("display", "none");
						WriteStyle(builder, style);
						builder.Append(" tabindex=\"0\">");
						builder.Append("</div>");
						AreEnumerablesAssembled = true;
					}
					string DropdownId = ConverterTypeCatalog.GetIdForType(ClientID, LookupType);
					builder.Append("<span");
					// Lists containing the "{comma}" marker are flagged so the client turns
					// markers back into commas.
					if (Entry.UsesCommas) {
						builder.Append(" data-iwpgrr=\"true\"");
					}
					builder.Append(" id=\"");
					builder.Append(DropdownId);
					builder.Append("\"");
					builder.Append(" style=\"display:none;\"");
					builder.Append(">");
					builder.Append(Entry.Content);
					builder.Append("</span>");
				}
			}
		}

		/// <summary>
		/// Writes hidden image templates for the client to copy. The dropdown arrow is written
		/// whenever any list was cached, even if none was referenced; the picker image only if a
		/// picker row exists; changed and error images follow their Show settings.
		/// </summary>
		private void AssembleHelperImages(EntryBuilder builder)
		{
			if (mDropdowns.Count > 0) {
				string HolderId = string.Format("{0}_iwpgYZ", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				WriteImage(builder, ImageType.Dropdown, null, null);
				builder.Append("</span>");
			}
			if (mPickerOccurred) {
				string HolderId = string.Format("{0}_iwpgAV", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				WriteImage(builder, ImageType.Picker, null, null);
				builder.Append("</span>");
			}
			// Script mode always writes the holders, wrapped in run-time checks of iwpgRF and
			// iwpgKQ.
			if (ShowChangedImages || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideIf(builder, "iwpgRF", true);
				}
				string HolderId = string.Format("{0}_iwpgLM", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				WriteImage(builder, ImageType.Changed, null, null);
				builder.Append("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideEnd(builder);
				}
			}
			if (ShowErrorImages || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideIf(builder, "iwpgKQ", true);
				}
				string HolderId = string.Format("{0}_iwpgPT", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				WriteImage(builder, ImageType.Error, null, null);
				builder.Append("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideEnd(builder);
				}
			}
		}

		/// <summary>
		/// Writes a hidden message like "2 Property update error(s) occurred." in the error color.
		/// Complete writes it only when errors occurred; script mode nests checks on the error
		/// count and on the description length.
		/// </summary>
		private void AssembleErrorDescription(EntryBuilder builder)
		{
			if (mUpdateErrorCount > 0 || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideIf(builder, "iwpgVD>0", true);
				}
				string HolderId = string.Format("{0}_iwpgPN", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				builder.Append("<span");
				StyleBuilder style = new StyleBuilder();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("color", ErrorColor);
				}
				else if (RenderMode == RenderMode.IncludeScript) {
					string color = GetInsideExpression("iwpgFP", false, true);
					style.Add("color", color);
				}
				WriteStyle(builder, style);
				builder.Append(">");
				// An empty ErrorDescription in Complete leaves the inner span empty, without even
				// the count.
				if (!string.IsNullOrEmpty(ErrorDescription) || RenderMode == RenderMode.IncludeScript) {
					if (RenderMode == RenderMode.IncludeScript) {
						WriteInsideIf(builder, "iwpgCI>0", false);
					}
					if (RenderMode == RenderMode.Complete) {
						builder.Append(mUpdateErrorCount.ToString());
					}
					else if (RenderMode == RenderMode.IncludeScript) {
						WriteInside(builder, "iwpgHC", false, false);
					}
					builder.Append(" ");
					if (RenderMode == RenderMode.Complete) {
						string Description = StringUtilities.HtmlEncode(ErrorDescription);
						builder.Append(Description);
					}
					else if (RenderMode == RenderMode.IncludeScript) {
						WriteInside(builder, "iwpgOU", true, true);
					}
					if (RenderMode == RenderMode.IncludeScript) {
						WriteInsideEnd(builder);
					}
				}
				builder.Append("</span>");
				builder.Append("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					WriteInsideEnd(builder);
				}
			}
		}

		/// <summary>
		/// Serializes every setting that IncludeScript markup splices in into one scripting object,
		/// HTML-encodes it and stores it in the hidden span that AssembleScriptOpener reads by id.
		/// Each key here must match a name used in GetInsideExpression, WriteInsideIf or the
		/// opener, or the script reads an undefined value.
		/// </summary>
		private void AssembleSettings(EntryBuilder builder)
		{
			EntryScripting scripting = new EntryScripting(0);
			// In script mode, AssembleContents stores the iwpgTL splice in the postback field, so
			// the value captured here is written back into that field at run time.
			string PostbackValue = mPostbackField.Value;
			scripting.AddString("iwpgTL", PostbackValue);
			string TabIndexValue = TabIndex.ToString();
			scripting.AddString("iwpgKT", TabIndexValue);
			string ContainerColorHtml = ColorTranslator.ToHtml(ContainerColor);
			scripting.AddString("iwpgVB", ContainerColorHtml);
			scripting.AddString("iwpgYQ", CustomClassPrefix);
			string ErrorColorHtml = ColorTranslator.ToHtml(ErrorColor);
			scripting.AddString("iwpgFP", ErrorColorHtml);
			scripting.AddString("iwpgPL", HelpLinkText);
			bool value = UpdateMode == UpdateMode.AllProperties;
			string BoolValue = value.ToString();
			// bool.ToString gives "True", so the flags are lower-cased to match the "true"/"false"
			// strings that Complete writes.
			scripting.AddString("iwpgCJ", BoolValue.ToLower());
			BoolValue = (UpdateMode == UpdateMode.None).ToString();
			scripting.AddString("iwpgSY", BoolValue.ToLower());
			string ContainerBackColor = ColorTranslator.ToHtml(BackColor);
			if (string.IsNullOrEmpty(ContainerBackColor)) {
				ContainerBackColor = "white";
			}
			scripting.AddString("iwpgZV", ContainerBackColor);
			bool HorizontalScrollSet = !string.IsNullOrEmpty(Width);
			bool VerticalScrollSet = !string.IsNullOrEmpty(Height);
			// "visible" is the script-mode counterpart of Complete leaving out the overflow rule.
			string ScrollX = HorizontalScrollSet ? "auto" : "visible";
			string ScrollY = VerticalScrollSet ? "auto" : "visible";
			scripting.AddString("iwpgZE", ScrollX);
			scripting.AddString("iwpgDB", ScrollY);
			string TableBackColor;
			string TableForeColor;
			bool CategoriesGrouped = AreCategoriesGrouped();
			if (CategoriesGrouped) {
				TableBackColor = ColorTranslator.ToHtml(CategoryBackColor);
				TableForeColor = ColorTranslator.ToHtml(CategoryForeColor);
			}
			else {
				TableForeColor = ColorTranslator.ToHtml(ForeColor);
				if (string.IsNullOrEmpty(TableForeColor)) {
					TableForeColor = "black";
				}
				TableBackColor = ColorTranslator.ToHtml(BackColor);
				if (string.IsNullOrEmpty(TableBackColor)) {
					TableBackColor = "white";
				}
			}
			scripting.AddString("iwpgJC", TableBackColor);
			scripting.AddString("iwpgXI", TableForeColor);
			scripting.AddString("iwpgZY", LoadingText);
			string CompressedHides = GetCompressedFlags(CompressedType.Hides);
			scripting.AddString("iwpgJT", CompressedHides);
			string CompressedExpands = GetCompressedFlags(CompressedType.Expands);
			scripting.AddString("iwpgIW", CompressedExpands);
			// Negative row counts are clamped to "0", which the opener's iwpgWH test reads as no
			// help pane.
			string HelpRows = HelpRowCount < 0 ? "0" : HelpRowCount.ToString();
			scripting.AddString("iwpgGI", HelpRows);
			scripting.AddString("iwpgKF", CategoryDescription);
			string CompressedHasErrors = GetCompressedFlags(CompressedType.HasErrors);
			scripting.AddString("iwpgBU", CompressedHasErrors);
			string CompressedErrors = GetCompressedFlags(CompressedType.Errors);
			scripting.AddString("iwpgPO", CompressedErrors);
			string CompressedUpdates = GetCompressedFlags(CompressedType.Updates);
			scripting.AddString("iwpgEU", CompressedUpdates);
			string DropdownBackColorHtml = ColorTranslator.ToHtml(DropdownBackColor);
			scripting.AddBoolean("iwpgKQ", ShowErrorImages);
			scripting.AddString("iwpgXW", DropdownBackColorHtml);
			string DropdownForeColorHtml = ColorTranslator.ToHtml(DropdownForeColor);
			scripting.AddString("iwpgIG", DropdownForeColorHtml);
			scripting.AddBoolean("iwpgRF", ShowChangedImages);
			scripting.AddNumeric("iwpgVD", mUpdateErrorCount);
			scripting.AddString("iwpgOU", ErrorDescription);
			string SeparatorColorHtml = ColorTranslator.ToHtml(SeparatorColor);
			scripting.AddString("iwpgAB", SeparatorColorHtml);
			string HelpBackColorHtml = ColorTranslator.ToHtml(HelpBackColor);
			scripting.AddString("iwpgZH", HelpBackColorHtml);
			string HelpForeColorHtml = ColorTranslator.ToHtml(HelpForeColor);
			scripting.AddString("iwpgOA", HelpForeColorHtml);
			string Script = scripting.GetText();
			string SettingsId = string.Format("{0}_iwpgHZ", ClientID);
			builder.Append("<span id=\"");
			builder.Append(SettingsId);
			builder.Append("\"");
			builder.Append(" style=\"display:none;\"");
			builder.Append(">");
			string EncodedScript = StringUtilities.HtmlEncode(Script);
			builder.Append(EncodedScript);
			builder.Append("</span>");
		}

		/// <summary>
		/// Writes current values for the client. GetGridEntries removes the category level, so
		/// names line up with the posted update object that ApplyValues walks.
		/// </summary>
		private void AssembleValues(EntryBuilder builder)
		{
			EntryScripting scripting = new EntryScripting(0);
			if (mPropertyEntries != null) {
				bool CategoriesGrouped = AreCategoriesGrouped();
				PropertyBag GridEntries = GetGridEntries(CategoriesGrouped);
				CollectObjectValues(scripting, GridEntries);
			}
			string Value = scripting.GetText();
			// Only text longer than two characters is written.
			if (Value.Length > 2) {
				string HolderId = string.Format("{0}_iwpgHT", ClientID);
				builder.Append("<span id=\"");
				builder.Append(HolderId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				string EncodedValue = StringUtilities.HtmlEncode(Value);
				builder.Append(EncodedValue);
				builder.Append("</span>");
			}
		}

		/// <summary>
		/// Passes the expand state JSON to the client in a hidden span. Script mode clears this
		/// field in AssembleContents, but ObjectValues output keeps it.
		/// </summary>
		private void AssembleExpandState(EntryBuilder builder)
		{
			string Form = mExpandField.Value;
			if (Form.Length > 2) {
				string ExpandStateId = string.Format("{0}_iwpgLZ", ClientID);
				builder.Append("<span id=\"");
				builder.Append(ExpandStateId);
				builder.Append("\"");
				builder.Append(" style=\"display:none;\"");
				builder.Append(">");
				string EncodedForm = StringUtilities.HtmlEncode(Form);
				builder.Append(EncodedForm);
				builder.Append("</span>");
			}
		}

		/// <summary>
		/// Used by Complete inside the contents and by ObjectValues in the opener, so the control's
		/// own appearance reaches the client in both.
		/// </summary>
		private void AssembleControlProperties(EntryBuilder builder)
		{
			string ControlId = string.Format("{0}_iwpgTE", ClientID);
			builder.Append("<span id=\"");
			builder.Append(ControlId);
			builder.Append("\"");
			builder.Append(" style=\"display:none;\"");
			builder.Append(">");
			EntryScripting scripting_select = new EntryScripting(0);
			AddControlAttributes(scripting_select);
			string ControlScripting = scripting_select.GetText();
			ControlScripting = StringUtilities.HtmlEncode(ControlScripting);
			builder.Append(ControlScripting);
			builder.Append("</span>");
		}

		/// <summary>
		/// Closes what AssembleRenderOpener opened. Complete and IncludeScript close both divs and
		/// call iwpgXY with the ClientID. ObjectValues references a script by relative URL built
		/// from ID, not ClientID. The final step is the end marker or, in script mode,
		/// AssembleRenderCloser, which must come last to close the document.write string.
		/// </summary>
		private void AssembleEndControl(EntryBuilder builder)
		{
			bool DesignTime = IsDesignTime();
			// The closing markup sits inside the script string literal, so it is written with
			// escaping on.
			if (RenderMode == RenderMode.IncludeScript && !DesignTime) {
				builder.SetEscaping(true);
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript || DesignTime) {
				builder.Append("</div>"); // <div class=cwpgControl>
				builder.Append("</div>"); // <div class=cwpgReset>
				builder.Append("<script type=\"text/javascript\">");
				builder.Append("iwpgXY(\"");
				builder.Append(ClientID);
				builder.Append("\");");
				builder.Append("</script>");
			}
			else if (RenderMode == RenderMode.ObjectValues) {
				string ScriptId = string.Format("{0}_Script", ID);
				builder.Append("<script src=\"./");
				builder.Append(ScriptId);
				builder.Append("\" type=\"text/javascript\">");
				builder.Append("</script>");
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues || DesignTime) {
				builder.Append("\r\n");
				builder.Append("<!-- End WebPropertyGrid -->");
				builder.Append("\r\n");
			}
			else if (RenderMode == RenderMode.IncludeScript) {
				AssembleRenderCloser(builder);
			}
		}

		/// <summary>
		/// Builds a notice row from the "OxB52" descriptor, with display and value texts chosen by
		/// ProViewIndicatorBit. When grouping is on, the row is wrapped in a category named after
		/// this control's runtime type. It is prepended, so it comes first even though sorting has
		/// already run.
		/// </summary>
		private void AddCategoryRuntimeChecker(PropertyBag categories, TypeDescriptorProvider Provider)
		{
			string DisplayName;
			string Value;
			if (LookupFieldNames.ProViewIndicatorBit == 0) {
				DisplayName = LookupFieldNames.ShiftDown("Fwbmvbujpo");
				Value = LookupFieldNames.ShiftDown("Nvtu!opu!cf!vtfe!jo!qspevdujpo/");
			}
			else {
				DisplayName = LookupFieldNames.ShiftDown("Op!Mjdfotf");
				Value = LookupFieldNames.ShiftDown("Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm/");
			}
			PropertyDescriptorCollection descriptors = Provider.GetProperties(mGridEntryAttributes);
			PropertyDescriptor pd = descriptors["OxB52"];
			PropertyEntry pe = new PropertyEntry(pd, typeof(object), DisplayName, DisplayName);
			pe.Value = Value;
			bool CategoriesGrouped = AreCategoriesGrouped();
			if (CategoriesGrouped) {
				Type ControlType = GetType();
				PropertyEntry Inner = pe;
				PropertyDescriptor CategoryDescriptor = descriptors["OxED8"];
				pe = new PropertyEntry(CategoryDescriptor, typeof(object), ControlType.Name, ControlType.Name);
				pe.Subproperties = new PropertyBag();
				pe.Subproperties.Add(Inner);
			}
			// In grouped mode the wrapper category is named after the runtime type, which is the
			// name GetExpandState's first key "WebPropertyGrid" finds when the type is not
			// subclassed.
			categories.Prepend(pe);
		}

		/// <summary>
		/// Starts each retrieval with an empty cycle map and a zero count. In grouped mode the
		/// categories share that count in order, so later categories can be cut short or dropped
		/// once MaxPropertyCount is reached.
		/// </summary>
		private PropertyBag RetrievePropertyEntries(TypeDescriptorProvider Provider)
		{
			PropertyBag PropertyEntries;
			Dictionary<object, bool> parents = new Dictionary<object, bool>();
			int count = 0;
			PropertyDescriptorCollection properties = Provider.GetProperties(mSelectedObject);
			bool CategoriesGrouped = AreCategoriesGrouped();
			if (CategoriesGrouped) {
				PropertyEntries = new PropertyBag();
				PropertyBag Categories = GetRootCategories(Provider, properties);
				foreach (PropertyEntry Entry in Categories) {
					Entry.Subproperties = GetPropertyEntries(mSelectedObject, parents, ref count, 0, Provider, properties, Entry.PropertyName);
					// Categories with no qualifying properties are left out entirely.
					if (Entry.Subproperties != null) {
						PropertyEntries.Add(Entry);
					}
				}
			}
			else {
				PropertyEntries = GetPropertyEntries(mSelectedObject, parents, ref count, 0, Provider, properties, null);
			}
			return PropertyEntries;
		}

		/// <summary>
		/// Chooses among three outcomes: with ProViewIndicatorBit 0 the real entries plus the
		/// notice row; otherwise, without a license, only the notice row; with a license, only the
		/// real entries, which can be null in flat mode.
		/// </summary>
		private PropertyBag ObtainPropertyEntries(TypeDescriptorProvider Provider)
		{
			PropertyBag PropertyEntries;
			// A null flat result is replaced by an empty bag here so the notice row has somewhere
			// to go.
			if (LookupFieldNames.ProViewIndicatorBit == 0) {
				PropertyEntries = RetrievePropertyEntries(Provider);
				if (PropertyEntries == null) {
					PropertyEntries = new PropertyBag();
				}
				AddCategoryRuntimeChecker(PropertyEntries, Provider);
			}
			else if (!mAbout.IsLicensed()) {
				PropertyEntries = new PropertyBag();
				AddCategoryRuntimeChecker(PropertyEntries, Provider);
			}
			else {
				PropertyEntries = RetrievePropertyEntries(Provider);
			}
			return PropertyEntries;
		}

		/// <summary>
		/// Returns the bag that value updates and synchronization walk. Grouping is flattened by
		/// adding each category's Subproperties, so names resolve without the category level. Flat
		/// mode returns the tree itself, or an empty bag for null.
		/// </summary>
		private PropertyBag GetGridEntries(bool categoriesGrouped)
		{
			PropertyBag GridEntries;
			if (categoriesGrouped) {
				GridEntries = new PropertyBag();
				foreach (PropertyEntry Category in mPropertyEntries) {
					PropertyBag Subproperties = Category.Subproperties;
					GridEntries.Add(Subproperties);
				}
			}
			else {
				GridEntries = mPropertyEntries;
				if (GridEntries == null) {
					GridEntries = new PropertyBag();
				}
			}
			return GridEntries;
		}

		/// <summary>
		/// For key/value converters, turns a stored key into its display text using the cached
		/// dropdown list. It searches for "[key]" and takes the text up to the next comma. With
		/// list content "[a]Alpha,[b]Beta" and Value "b", Value becomes "Beta" and ExtendedValue
		/// "b".
		/// </summary>
		private void LookupAndSet(PropertyEntry propertyEntry)
		{
			PropertyDescriptor pd = propertyEntry.PropertyDescriptor;
			TypeConverter type_converter = pd.Converter;
			if (type_converter is KeyValueConverter) {
				Type PropertyType = pd.PropertyType;
				Type LookupType = ConverterTypeCatalog.GetLookupType(PropertyType, type_converter);
				EntryDropdown Dropdown;
				bool Found = mDropdowns.TryGetValue(LookupType, out Dropdown);
				if (Found) {
					// ExtendedValue starts as "" so a missing or unmatched key still puts the row
					// into extended mode with an empty key, while Value keeps its original text.
					string ExtendedValue = "";
					string Value = propertyEntry.Value;
					if (Value != null) {
						string EntryContent = Dropdown.Content;
						string Key = string.Format("[{0}]", Value);
						int ContentIndex = EntryContent.IndexOf(Key);
						if (ContentIndex != -1) {
							ContentIndex += Key.Length;
							int LastIndex = EntryContent.IndexOf(',', ContentIndex);
							if (LastIndex == -1) {
								LastIndex = EntryContent.Length;
							}
							ExtendedValue = Value;
							Value = EntryContent.Substring(ContentIndex, LastIndex - ContentIndex);
							// Commas escaped as "{comma}" while the list was built are restored in
							// the display text.
							if (Dropdown.UsesCommas) {
								Value = Value.Replace("{comma}", ",");
							}
							propertyEntry.Value = Value;
						}
					}
					// Color and image converters also switch the row to swatch or image rendering
					// in AssembleHelperProperties.
					if (type_converter is ColorValueConverter) {
						propertyEntry.IsColorMode = true;
					}
					else if (type_converter is ImageValueConverter) {
						propertyEntry.IsImageMode = true;
					}
					propertyEntry.ExtendedValue = ExtendedValue;
				}
			}
		}

		/// <summary>
		/// Applies one level of the parsed update object to container. Nested objects recurse into
		/// the child value, and strings on writable entries are converted and assigned. Each string
		/// is then replaced in values by a ValueUpdate or ValueError, so UpdateResultValue can mark
		/// the rows afterwards. Unknown names are ignored, and a null container skips the whole
		/// level.
		/// </summary>
		private void ApplyValues(object container, PropertyBag properties, Dictionary<string, object> values)
		{
			if (container != null) {
				// The names are copied first because the loop replaces values[Name], and changing
				// a Dictionary while enumerating its Keys can throw.
				List<string> Names = new List<string>(values.Keys);
				foreach (string Name in Names) {
					object Value = values[Name];
					PropertyEntry entry = properties.FindEntry(Name);
					if (entry != null) {
						PropertyDescriptor pd = entry.PropertyDescriptor;
						if (Value is Dictionary<string, object>) {
							object Child = pd.GetValue(container);
							PropertyBag ChildProperties = entry.Subproperties;
							Dictionary<string, object> ChildValues = (Dictionary<string, object>)Value;
							ApplyValues(Child, ChildProperties, ChildValues);
						}
						else if (Value is string && !entry.IsReadOnly) {
							// Any conversion or setter exception is caught and becomes the update
							// error rather than stopping the remaining updates.
							Exception update_error = null;
							TypeConverter type_converter = pd.Converter;
							try {
								object result = type_converter.ConvertFromInvariantString((string)Value);
								pd.SetValue(container, result);
							}
							catch (Exception e) {
								update_error = e;
							}
							// A handler can replace the exception, or set it to null to count the
							// update as successful.
							if (OverrideUpdateError != null && update_error != null) {
								Type ObjectType = entry.ObjectType;
								UpdateErrorEventArgs args = new UpdateErrorEventArgs(ObjectType, Name, update_error);
								OverrideUpdateError(this, args);
								update_error = args.Exception;
							}
							if (update_error == null) {
								ValueUpdate ret = new ValueUpdate((string)Value);
								values[Name] = ret;
								mUpdateSuccessCount = mUpdateSuccessCount + 1;
							}
							else {
								ValueError ret = new ValueError((string)Value, update_error.Message);
								values[Name] = ret;
								mUpdateErrorCount = mUpdateErrorCount + 1;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the display text of entries whose Value is still "", so preset values such as the
		/// notice row's text are kept. Children are synchronized before their parent, and null
		/// property values leave the entry empty.
		/// </summary>
		private void SynchronizeValues(object container, PropertyBag properties)
		{
			foreach (PropertyEntry entry in properties) {
				if (entry.Value == "") {
					PropertyDescriptor pd = entry.PropertyDescriptor;
					object Value = pd.GetValue(container);
					if (Value != null) {
						PropertyBag SubProperties = entry.Subproperties;
						if (SubProperties != null) {
							SynchronizeValues(Value, SubProperties);
						}
						// Complete and ObjectValues show the actual value in invariant form.
						// Script mode shows the default text instead.
						if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues) {
							TypeConverter type_converter = pd.Converter;
							entry.Value = type_converter.ConvertToInvariantString(Value);
						}
						else if (RenderMode == RenderMode.IncludeScript) {
							entry.Value = GetDefaultValueText(entry);
						}
						// Runs after Value is set, because the key lookup reads the text just
						// stored.
						LookupAndSet(entry);
					}
				}
			}
		}

		/// <summary>
		/// Walks the ApplyValues results alongside the flattened grid. Failed rows get back the
		/// posted text, with the error message as Description; successful rows get the posted text
		/// and IsUpdated. Assemble calls this only when at least one error occurred, so when every
		/// update succeeds no row is marked updated.
		/// </summary>
		private void UpdateResultValue(PropertyBag properties, Dictionary<string, object> values)
		{
			foreach (string Name in values.Keys) {
				object Value = values[Name];
				PropertyEntry entry = properties.FindEntry(Name);
				if (entry != null) {
					if (Value is Dictionary<string, object>) {
						PropertyBag SubProperties = entry.Subproperties;
						Dictionary<string, object> subvalues = (Dictionary<string, object>)Value;
						UpdateResultValue(SubProperties, subvalues);
					}
					else if (Value is ValueError) {
						ValueError ret = (ValueError)Value;
						entry.Description = ret.ErrorText;
						entry.Value = ret.Value;
						entry.IsErrored = true;
					}
					else if (Value is ValueUpdate) {
						ValueUpdate ret = (ValueUpdate)Value;
						entry.Value = ret.Value;
						entry.IsUpdated = true;
					}
				}
			}
		}

		/// <summary>
		/// Post-order walk that sets HasError on every ancestor of a failed row and returns whether
		/// anything below failed. A failure in Font.Size marks Font and its category, but the
		/// failed leaf itself only keeps IsErrored.
		/// </summary>
		private bool PropagateErrors(PropertyBag properties)
		{
			bool HasErrors = false;
			foreach (PropertyEntry entry in properties) {
				if (entry.Subproperties != null) {
					bool CompoundErrors = PropagateErrors(entry.Subproperties);
					if (CompoundErrors) {
						entry.HasError = true;
						HasErrors = true;
					}
				}
				if (entry.IsErrored) {
					HasErrors = true;
				}
			}
			return HasErrors;
		}

		/// <summary>
		/// Escapes text for a JSON string: quote, backslash, slash and the named control characters
		/// get backslash forms, and everything else is copied unchanged. For example a"b becomes
		/// a\"b.
		/// </summary>
		private string PropertyEscape(string s)
		{
			StringBuilder sb = new StringBuilder("");
			int i;
			for (i = 0; i < s.Length; i++) {
				char c = s[i];
				switch (c) {
					case '\"':
						sb.Append("\\\"");
						continue;
					case '\\':
						sb.Append("\\\\");
						continue;
					case '/':
						sb.Append("\\/");
						continue;
					case '\b':
						sb.Append("\\b");
						continue;
					case '\f':
						sb.Append("\\f");
						continue;
					case '\n':
						sb.Append("\\n");
						continue;
					case '\r':
						sb.Append("\\r");
						continue;
					case '\t':
						sb.Append("\\t");
						continue;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Turns ExpandCategories into the expand-state JSON. "Misc,Appearance" gives
		/// {"WebPropertyGrid":{"Expand":"Yes"},"Misc":{"Expand":"Yes"},"Appearance":{"Expand":"Yes"}}.
		/// Names are not trimmed, so "A, B" looks for " B" with its leading space.
		/// </summary>
		private string GetExpandState()
		{
			string Form = "";
			// A null or empty list yields "", which means no expand state.
			if (!string.IsNullOrEmpty(mExpandCategories)) {
				StringBuilder sb = new StringBuilder(@"{""WebPropertyGrid"":{""Expand"":""Yes""}");
				char[] delimiters = { ',' };
				string[] cats = mExpandCategories.Split(delimiters);
				int i;
				for (i = 0; i < cats.Length; i++) {
					sb.Append(@",""");
					string cat = PropertyEscape(cats[i]);
					sb.Append(cat);
					sb.Append(@""":{""Expand"":""Yes""}");
				}
				sb.Append("}");
				Form = sb.ToString();
			}
			return Form;
		}

		/// <summary>
		/// Walks the expand object against the tree: a nested object finds the entry of that name
		/// and recurses with it as parent, and an "Expand":"Yes" member marks that parent expanded.
		/// At the root there is no parent, so such a member clears the expand field instead. Names
		/// with no matching entry are skipped.
		/// </summary>
		private void ApplyExpandState(PropertyEntry parent, PropertyBag grid, Dictionary<string, object> values)
		{
			if (grid != null) {
				object value;
				PropertyEntry entry;
				foreach (string Name in values.Keys) {
					value = values[Name];
					entry = grid.FindEntry(Name);
					if (value is Dictionary<string, object>) {
						if (entry != null) {
							PropertyBag Subproperties = entry.Subproperties;
							Dictionary<string, object> propvalues;
							propvalues = (Dictionary<string, object>)value;
							ApplyExpandState(entry, Subproperties, propvalues);
						}
					}
					else if (value is string && Name == "Expand" && (string)value == "Yes") {
						if (parent != null) {
							parent.IsExpanded = true;
						}
						else {
							mExpandField.Value = "";
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses the current field value, whether it was posted or built by GetExpandState, and
		/// applies it to the root of the tree, so category names come before property names.
		/// </summary>
		private void ApplyExpandState()
		{
			Dictionary<string, object> values = PropertyParser.ParsePropertiesObject(mExpandField.Value);
			ApplyExpandState(null, mPropertyEntries, values);
		}

		/// <summary>
		/// Each key is ClientID plus a fixed suffix, which keeps the hidden fields of several grids
		/// on one page apart.
		/// </summary>
		private void InitializeKeys()
		{
			string UpdateKey = string.Format("{0}_iwpgZP", ClientID);
			mUpdateField = new FormField(UpdateKey);
			string ExpandKey = string.Format("{0}_iwpgTB", ClientID);
			mExpandField = new FormField(ExpandKey);
			string PostbackKey = string.Format("{0}_iwpgAF", ClientID);
			mPostbackField = new FormField(PostbackKey);
		}

		/// <summary>
		/// Runs the whole server-side pass in a fixed order: load posted fields, reflect, then
		/// either a first render or a postback update, and finally apply the expand state to
		/// whichever tree is current.
		/// </summary>
		private void Assemble()
		{
			NameValueCollection Form = mForm;
			// All three fields are loaded before reflection, because the postback field decides
			// which path runs below.
			if (Form != null) {
				/* load back existing post data */
				mUpdateOccurred = true;
				mUpdateField.LoadPostData(Form);
				mExpandField.LoadPostData(Form);
				mPostbackField.LoadPostData(Form);
			}
			if (mSelectedObject != null) {
				TypeDescriptorProvider Provider = new TypeDescriptorProvider();
				mPropertyEntries = ObtainPropertyEntries(Provider);
				bool CategoriesGrouped = AreCategoriesGrouped();
				PropertyBag Grid = GetGridEntries(CategoriesGrouped);
				// An empty postback marker means a first render: values are read from the object
				// and the expand state comes from ExpandCategories.
				if (string.IsNullOrEmpty(mPostbackField.Value)) {
					SynchronizeValues(mSelectedObject, Grid);
					mExpandField.Value = GetExpandState();
				}
				else {
					// Applying posted values can run setters on this instance when the edited
					// object reaches it, changing grouping or limits. If any of them changed, the
					// tree is rebuilt with the new settings before values are synchronized.
					int cached_MaxCount = mMaxPropertyCount;
					int cached_MaxDepth = mMaxPropertyDepth;
					Dictionary<string, object> values = PropertyParser.ParsePropertiesObject(mUpdateField.Value);
					ApplyValues(mSelectedObject, Grid, values);
					bool refreshed_categories = AreCategoriesGrouped();
					int updated_MaxCount = mMaxPropertyCount;
					int updated_MaxDepth = mMaxPropertyDepth;
					if (CategoriesGrouped != refreshed_categories || cached_MaxCount != updated_MaxCount || cached_MaxDepth != updated_MaxDepth) {
						mPropertyEntries = ObtainPropertyEntries(Provider);
						Grid = GetGridEntries(refreshed_categories);
					}
					SynchronizeValues(mSelectedObject, Grid);
					// Result marking and error propagation happen only when an update failed.
					if (mUpdateErrorCount > 0) {
						UpdateResultValue(Grid, values);
						PropagateErrors(mPropertyEntries);
					}
					// The applied edits are cleared so the rendered field does not send them
					// again.
					mUpdateField.Value = "";
				}
				// Runs on both paths, after the tree is final, so a rebuild does not lose the
				// expanded flags.
				ApplyExpandState();
			}
		}

		/// <summary>
		/// Script mode clears the expand state and puts a splice of iwpgTL into the postback field,
		/// so that value comes from the settings at run time. Complete and IncludeScript then write
		/// the hidden fields, the shell, the rows and the helpers in the order their markup nests.
		/// </summary>
		private void AssembleContents(EntryBuilder builder)
		{
			if (RenderMode == RenderMode.IncludeScript) {
				builder.SetEscaping(true);
				mExpandField.Value = "";
				mPostbackField.Value = GetInsideExpression("iwpgTL", false, true);
				mPostbackField.PassedThrough = true;
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript) {
				if (mSelectedObject != null) {
					// A grid with no entries, or with an empty root bag, prints a plain message
					// instead of the control.
					if (mPropertyEntries != null && mPropertyEntries.Count > 0) {
						mUpdateField.Assemble(builder);
						mExpandField.Assemble(builder);
						mPostbackField.Assemble(builder);
						AssembleControl(builder);
						int count = 0;
						AssembleHelperProperties(builder, ref count, 0, null, mPropertyEntries);
						AssembleHelper(builder);
						AssembleHelperEnumerables(builder);
						AssembleHelperImages(builder);
						AssembleErrorDescription(builder);
						// In ObjectValues mode these properties are written by
						// AssembleRenderOpener, so they are added here only for Complete.
						if (RenderMode == RenderMode.Complete) {
							AssembleControlProperties(builder);
						}
					}
					else {
						builder.Append("No properties detected.");
					}
				}
				else {
					builder.Append("SelectedObject is null.");
				}
			}
		}

		/// <summary>Renders the about information for this control.</summary>
		[
		System.ComponentModel.Description("Renders the about information for this control.")
		]
		public MvcHtmlString RenderAbout()
		{
			// Version text line breaks become br tags; MvcHtmlString marks the result as already
			// HTML, so a view will not encode it again.
			string AboutHtml = About.Replace("\r\n", "<br />");
			return MvcHtmlString.Create(AboutHtml);
		}

		/// <summary>Renders the required code for this control instance.</summary>
		[
		System.ComponentModel.Description("Renders the required code for this control instance.")
		]
		public MvcHtmlString RenderControl()
		{
			// Renders the state left by the last Assemble and does not reflect again, so
			// SelectedObject must be set first; otherwise the visible modes print only the
			// null-object message.
			EntryBuilder builder = new EntryBuilder(null, null);
			AssembleRenderOpener(builder);
			AssembleContents(builder);
			AssembleEndControl(builder);
			string Result = builder.GetResult();
			return MvcHtmlString.Create(Result);
		}
	}
}
