/*
 * Builds an editable, property-grid style view of any object and renders it as an HTML string,
 * applying edits posted back through a form. Assigning SelectedObject runs ProcessSelectedObject.
 * That method loads three hidden fields from the form, builds a tree of PropertyEntry nodes
 * through TypeDescriptorProvider, applies posted updates, loads display values and applies expand
 * state. RenderControl then writes, per RenderMode, either a complete grid, a script that writes
 * the grid from a JSON settings blob, or hidden JSON spans of settings, values and expand state.
 * Appearance options live in ViewState, and standardValues caches dropdown lists between entry
 * building and row rendering.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Html;

namespace Norsarex.WebPropertyGrid.Core
{
	/// <summary>
	/// A replacement for the PropertyGrid control that renders as HTML.
	/// </summary>
	internal class WebPropertyGrid : MvcControl
	{
		/// <summary>
		/// Posted form values. When null, no hidden field is loaded from a post and UpdateOccurred
		/// stays false.
		/// </summary>
		IFormCollection FormCollection;
		/// <summary>
		/// Source of the about text and user data. Initialize runs once in the constructor, before
		/// anything reads it.
		/// </summary>
		ProductInfo productInfo;
		/// <summary>
		/// Object being edited. Only the setter path triggers processing, so later changes to the
		/// object's properties are not shown until it is assigned again.
		/// </summary>
		object selectedObject;
		/// <summary>
		/// True once ProcessSelectedObject has seen a non-null form, whether or not any property
		/// actually changed.
		/// </summary>
		bool updateOccurred;
		/// <summary>
		/// Counts leaf properties whose posted value converted and was set without an error;
		/// ApplyUpdates increments it and this class never resets it.
		/// </summary>
		int updateSuccessCount;
		/// <summary>
		/// Counts posted values that failed to convert or set. A non-zero count makes
		/// ProcessSelectedObject copy results back into the entries, and it drives the error
		/// summary.
		/// </summary>
		int updateErrorCount;
		/// <summary>
		/// Comma-separated category names to expand on a first load. GetExpandState turns it into
		/// the JSON that ApplyExpandState reads.
		/// </summary>
		string expandCategories;
		/// <summary>
		/// Object whose property descriptors, looked up by fixed names, back the synthetic category
		/// and notice rows, since those rows have no real property of the selected object.
		/// </summary>
		PlaceholderProperties placeholder;
		/// <summary>
		/// Root of the entry tree built by BuildEntries. When categorized, its top level holds
		/// category entries whose Children are the properties.
		/// </summary>
		PropertyEntryCollection propertyEntries;
		/// <summary>
		/// Dropdown lists keyed by list type. CreatePropertyEntries fills it, RenderRows marks a
		/// list IsUsed when a writable row refers to it, and RenderDropdowns writes only used
		/// lists, so these must run in that order.
		/// </summary>
		Dictionary<Type, StandardValueList> standardValues;
		/// <summary>
		/// Set by RenderRows when any writable row has a picker style. RenderImageTemplates reads
		/// it, so it must run after the rows.
		/// </summary>
		bool hasPickers;
		/// <summary>
		/// Hidden field carrying posted updates as JSON. ProcessSelectedObject parses it and then
		/// clears it so the same edits are not posted again.
		/// </summary>
		HiddenField updatesField;
		/// <summary>
		/// Hidden field carrying expand state JSON, either posted back or built from
		/// ExpandCategories.
		/// </summary>
		HiddenField expandField;
		/// <summary>
		/// Hidden field whose non-empty value marks a postback; an empty value sends
		/// ProcessSelectedObject down the first-load path.
		/// </summary>
		HiddenField stateField;
		/// <summary>
		/// Raised for each candidate property entry before it is counted. A handler can clear
		/// IsBrowsable to drop the entry and its children entirely, without using up
		/// MaxPropertyCount.
		/// </summary>
		public event OverridePropertyAttributesEventHandler OverridePropertyAttributes;
		/// <summary>
		/// Raised when converting or setting a posted value throws. The handler may replace
		/// args.Exception, and leaving it null turns the update into a success.
		/// </summary>
		public event OverrideUpdateErrorEventHandler OverrideUpdateError;
		/// <summary>
		/// Renders the about information for this control.
		/// </summary>
		[Description("Renders the about information for this control.")]
		public HtmlString RenderAbout()
		{
			// Only CR LF pairs become line breaks; the text is not HTML-encoded, and a lone LF
			// stays as it is.
			return new HtmlString(About.Replace("\r\n", "<br />"));
		}
		/// <summary>
		/// Renders the required code for this control instance.
		/// </summary>
		[Description("Renders the required code for this control instance.")]
		public HtmlString RenderControl()
		{
			// The three render steps must run in this order. The begin step opens wrapper elements
			// and, in IncludeScript mode, a script string, and the end step closes them.
			HtmlWriter writer = new HtmlWriter(null, null);
			RenderBeginControl(writer);
			RenderContents(writer);
			RenderEndControl(writer);
			return new HtmlString(writer.GetOutput());
		}
		/// <summary>
		/// Gets the about information for this control.
		/// </summary>
		[Browsable(false)]
		public virtual string About { get { return (productInfo.GetAbout(false)); } }
		/// <summary>
		/// Gets and sets custom data for association with a posted instance of this control.
		/// </summary>
		[Browsable(false)]
		public virtual string UserData { get {
				return (productInfo.GetUserData());
			} set {
				productInfo.SetUserData(value);
			} }
		/// <summary>
		/// Gets and sets the object that is represented by this control.
		/// </summary>
		[Browsable(false)]
		public virtual object SelectedObject { get {
				return (selectedObject);
			} set {
				// Assigning null only clears the reference and leaves the previously built entry
				// tree in place. RenderContents checks selectedObject first and writes a null
				// message instead of the grid.
				selectedObject = value;
				if (selectedObject != null) {
					ProcessSelectedObject();
				}
			} }
		/// <summary>
		/// Sets the maximum number of properties allowable (zero or less does not impose a limit).
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(1000)]
		[Description("Sets the maximum number of properties allowable (zero or less does not impose a limit).")]
		public virtual int MaxPropertyCount { get {
				// A plain field rather than ViewState, read while entries are built, so it has to
				// be set before SelectedObject to affect the tree.
				return (maxPropertyCount);
			} set {
				maxPropertyCount = value;
			} }
		/// <summary>
		/// Sets the maximum nested property depth allowable (zero or less does not impose a limit).
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(10)]
		[Description("Sets the maximum nested property depth allowable (zero or less does not impose a limit).")]
		public virtual int MaxPropertyDepth { get {
				// Read the same way as MaxPropertyCount; with the default of 10, entries exist at
				// nesting depths 0 to 9.
				return (maxPropertyDepth);
			} set {
				maxPropertyDepth = value;
			} }
		/// <summary>
		/// Gets a flag that indicates if an update occurred.
		/// </summary>
		[Category("Results")]
		[DefaultValue(false)]
		[Description("Gets a flag that indicates if an update occurred.")]
		[ReadOnly(true)]
		public virtual bool UpdateOccurred { get {
				return (updateOccurred);
			} }
		/// <summary>
		/// Gets the number of successful property updates that occurred.
		/// </summary>
		[Category("Results")]
		[DefaultValue(0)]
		[Description("Gets the number of successful property updates that occurred.")]
		[ReadOnly(true)]
		public virtual int UpdateSuccessCount { get {
				return (updateSuccessCount);
			} }
		/// <summary>
		/// Gets the number of property update errors that occurred.
		/// </summary>
		[Category("Results")]
		[DefaultValue(0)]
		[Description("Gets the number of property update errors that occurred.")]
		[ReadOnly(true)]
		public virtual int UpdateErrorCount { get {
				return (updateErrorCount);
			} }
		/// <summary>
		/// Sets the type of sorting that the WebPropertyGrid will use to display properties.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(PropertySort.CategorizedAlphabetical)]
		[Description("Sets the type of sorting that the WebPropertyGrid will use to display properties.")]
		public virtual PropertySort PropertySort { get {
				// Missing or null ViewState entries fall back to the default shown here,
				// CategorizedAlphabetical, which counts as both categorized and alphabetical.
				return (GetViewState("PropertySort", PropertySort.CategorizedAlphabetical));
			} set {
				ViewState["PropertySort"] = value;
			} }
		/// <summary>
		/// Sets the number of rows to use in the description pane (zero or less hides the pane).
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(4)]
		[Description("Sets the number of rows to use in the description pane (zero or less hides the pane).")]
		public virtual int HelpRowCount { get {
				// Values of zero or less remove the description pane in Complete mode.
				// RenderSettings sends negative counts as "0", so the script's test against "0"
				// hides the pane too.
				return (GetViewState("HelpRowCount", 4));
			} set {
				ViewState["HelpRowCount"] = value;
			} }
		/// <summary>
		/// Sets the description displayed when selecting a category.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("A property group.")]
		[Description("Sets the description displayed when selecting a category.")]
		public virtual string CategoryDescription { get {
				return (GetViewState("CategoryDescription", "A property group."));
			} set {
				ViewState["CategoryDescription"] = value;
			} }
		/// <summary>
		/// The color used when there is empty space behind the control.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "DarkGray")]
		[Description("The color used when there is empty space behind the control.")]
		public virtual Color ContainerColor { get {
				// Converted to an HTML color string both for the container's data attribute and
				// for the settings blob.
				return (GetViewState("ContainerColor", Color.DarkGray));
			} set {
				ViewState["ContainerColor"] = value;
			} }
		/// <summary>
		/// The background color used for the category headings.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The background color used for the category headings.")]
		public virtual Color CategoryBackColor { get {
				// The default, Color.Empty, gives an empty string from ColorTranslator.ToHtml, so
				// several color options here fall back to the fixed defaults chosen in the render
				// methods.
				return (GetViewState("CategoryBackColor", Color.Empty));
			} set {
				ViewState["CategoryBackColor"] = value;
			} }
		/// <summary>
		/// The text color used for the category headings.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The text color used for the category headings.")]
		public virtual Color CategoryForeColor { get {
				return (GetViewState("CategoryForeColor", Color.Empty));
			} set {
				ViewState["CategoryForeColor"] = value;
			} }
		/// <summary>
		/// The color used for the divider above the description pane.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The color used for the divider above the description pane.")]
		public virtual Color SeparatorColor { get {
				return (GetViewState("SeparatorColor", Color.Empty));
			} set {
				ViewState["SeparatorColor"] = value;
			} }
		/// <summary>
		/// The background color of the description pane.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The background color of the description pane.")]
		public virtual Color HelpBackColor { get {
				return (GetViewState("HelpBackColor", Color.Empty));
			} set {
				ViewState["HelpBackColor"] = value;
			} }
		/// <summary>
		/// The text color of the description pane.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The text color of the description pane.")]
		public virtual Color HelpForeColor { get {
				return (GetViewState("HelpForeColor", Color.Empty));
			} set {
				ViewState["HelpForeColor"] = value;
			} }
		/// <summary>
		/// The text color used for error content.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Red")]
		[Description("The text color used for error content.")]
		public virtual Color ErrorColor { get {
				return (GetViewState("ErrorColor", Color.Red));
			} set {
				ViewState["ErrorColor"] = value;
			} }
		/// <summary>
		/// Sets the message displayed when there are property update error(s).
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("Property update error(s) occurred.")]
		[Description("Sets the message displayed when there are property update error(s).")]
		public virtual string ErrorDescription { get {
				// Shown after the error count in the summary; an empty value suppresses that text
				// in Complete mode.
				return (GetViewState("ErrorDescription", "Property update error(s) occurred."));
			} set {
				ViewState["ErrorDescription"] = value;
			} }
		/// <summary>
		/// The image used when a property has been collapsed.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used when a property has been collapsed.")]
		public virtual string CollapsedImageUrl { get {
				// An empty URL makes RenderImage emit a styled div instead of an img element.
				return (GetViewState("CollapsedImageUrl", ""));
			} set {
				ViewState["CollapsedImageUrl"] = value;
			} }
		/// <summary>
		/// The image used when a property has been expanded.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used when a property has been expanded.")]
		public virtual string ExpandedImageUrl { get {
				return (GetViewState("ExpandedImageUrl", ""));
			} set {
				ViewState["ExpandedImageUrl"] = value;
			} }
		/// <summary>
		/// The image used for properties that have drop-down options.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used for properties that have drop-down options.")]
		public virtual string DropdownImageUrl { get {
				return (GetViewState("DropdownImageUrl", ""));
			} set {
				ViewState["DropdownImageUrl"] = value;
			} }
		/// <summary>
		/// The image used for properties that have a custom picker dialog.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used for properties that have a custom picker dialog.")]
		public virtual string PickerImageUrl { get {
				return (GetViewState("PickerImageUrl", ""));
			} set {
				ViewState["PickerImageUrl"] = value;
			} }
		/// <summary>
		/// The image used when a property has been changed.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used when a property has been changed.")]
		public virtual string ChangedImageUrl { get {
				return (GetViewState("ChangedImageUrl", ""));
			} set {
				ViewState["ChangedImageUrl"] = value;
			} }
		/// <summary>
		/// The image used when a property update error occurs.
		/// </summary>
		[Category("Images")]
		[DefaultValue("")]
		[Description("The image used when a property update error occurs.")]
		public virtual string ErrorImageUrl { get {
				return (GetViewState("ErrorImageUrl", ""));
			} set {
				ViewState["ErrorImageUrl"] = value;
			} }
		/// <summary>
		/// Sets whether to show changed images when property update errors occur.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(true)]
		[Description("Sets whether to show changed images when property update errors occur.")]
		public virtual bool ShowChangedImages { get {
				// Changed images are emitted as templates only when this is true, except in
				// IncludeScript mode, where the script decides at run time.
				return (GetViewState("ShowChangedImages", true));
			} set {
				ViewState["ShowChangedImages"] = value;
			} }
		/// <summary>
		/// Sets whether to show error images when property update errors occur.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(true)]
		[Description("Sets whether to show error images when property update errors occur.")]
		public virtual bool ShowErrorImages { get {
				// When false, rows with errors also get the data-iwpgwc marker in Complete mode,
				// and the error image template is not emitted.
				return (GetViewState("ShowErrorImages", true));
			} set {
				ViewState["ShowErrorImages"] = value;
			} }
		/// <summary>
		/// The text color used for read-only properties.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The text color used for read-only properties.")]
		public virtual Color ReadOnlyColor { get {
				return (GetViewState("ReadOnlyColor", Color.Empty));
			} set {
				ViewState["ReadOnlyColor"] = value;
			} }
		/// <summary>
		/// The background color used for the dropdown boxes.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The background color used for the dropdown boxes.")]
		public virtual Color DropdownBackColor { get {
				return (GetViewState("DropdownBackColor", Color.Empty));
			} set {
				ViewState["DropdownBackColor"] = value;
			} }
		/// <summary>
		/// The text color used for the dropdown boxes.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "")]
		[Description("The text color used for the dropdown boxes.")]
		public virtual Color DropdownForeColor { get {
				return (GetViewState("DropdownForeColor", Color.Empty));
			} set {
				ViewState["DropdownForeColor"] = value;
			} }
		/// <summary>
		/// Sets whether to include system colors in the dropdown boxes.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Sets whether to include system colors in the dropdown boxes.")]
		public virtual bool ShowSystemColors { get {
				// Only affects Color properties: when false, system color names are left out of
				// their dropdown list.
				return (GetViewState("ShowSystemColors", false));
			} set {
				ViewState["ShowSystemColors"] = value;
			} }
		/// <summary>
		/// Sets the behavior to use when rendering the control.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(RenderMode.Complete)]
		[Description("Sets the behavior to use when rendering the control.")]
		public virtual RenderMode RenderMode { get {
				// Selects among three outputs: Complete markup, IncludeScript output that writes
				// the markup from a script, and ObjectValues output of hidden JSON spans. Most
				// render methods branch on it.
				return (GetViewState("RenderMode", RenderMode.Complete));
			} set {
				ViewState["RenderMode"] = value;
			} }
		/// <summary>
		/// Sets the behavior to use when updating property values.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(UpdateMode.ChangedProperties)]
		[Description("Sets the behavior to use when updating property values.")]
		public virtual UpdateMode UpdateMode { get {
				// AllProperties and None are passed to the client as true or false flags, and
				// ChangedProperties is the default.
				return (GetViewState("UpdateMode", UpdateMode.ChangedProperties));
			} set {
				ViewState["UpdateMode"] = value;
			} }
		/// <summary>
		/// Sets the list of categories that should be expanded when the page loads.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Sets the list of categories that should be expanded when the page loads.")]
		public virtual string ExpandCategories { get {
				return (expandCategories);
			} set {
				expandCategories = value;
				// Posted or previously built expand state wins, so the categories are only applied
				// while the hidden field is still empty.
				if (string.IsNullOrEmpty(expandField.Value)) {
					expandField.Value = GetExpandState();
					// Applies to the current tree. If no object has been selected yet, the tree is
					// null and nothing changes, but ProcessSelectedObject rebuilds the state on a
					// first load.
					ApplyExpandState();
				}
			} }
		/// <summary>
		/// Sets the message displayed when the control is being loaded.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("Loading WebPropertyGrid...")]
		[Description("Sets the message displayed when the control is being loaded.")]
		public virtual string LoadingText { get {
				return (GetViewState("LoadingText", "Loading WebPropertyGrid..."));
			} set {
				ViewState["LoadingText"] = value;
			} }
		/// <summary>
		/// Sets the prefix string to use for custom css class names.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("cwpg")]
		[Description("Sets the prefix string to use for custom css class names.")]
		public virtual string CustomClassPrefix { get {
				// Prefix of every custom class name written by RenderClassPrefix; with the
				// default, cells get classes such as cwpgName and cwpgValue.
				return (GetViewState("CustomClassPrefix", "cwpg"));
			} set {
				ViewState["CustomClassPrefix"] = value;
			} }
		/// <summary>
		/// Sets the text string displayed when a property contains a help link.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("Click for help.")]
		[Description("Sets the text string displayed when a property contains a help link.")]
		public virtual string HelpLinkText { get {
				return (GetViewState("HelpLinkText", "Click for help."));
			} set {
				ViewState["HelpLinkText"] = value;
			} }
		/// <summary>
		/// These defaults match the DefaultValue attributes on MaxPropertyCount and
		/// MaxPropertyDepth.
		/// </summary>
		int maxPropertyCount = 1000;
		int maxPropertyDepth = 10;
		/// <summary>
		/// Chains to the full constructor with no ID and no form, so no postback can be processed.
		/// </summary>
		public WebPropertyGrid() : this((string)null)
		{
		}
		public WebPropertyGrid(string id) : this(id, null)
		{
		}
		/// <summary>
		/// WebPropertyGrid constructor
		/// </summary>
		public WebPropertyGrid(string id, IFormCollection form)
		{
			// ID must be set before CreateHiddenFields, which derives the hidden field names from
			// ClientID.
			ID = id;
			FormCollection = form;
			productInfo = new ProductInfo();
			placeholder = new PlaceholderProperties();
			// Created before SelectedObject can be assigned, because entry building stores lists
			// here.
			standardValues = new Dictionary<Type, StandardValueList>();
			productInfo.Initialize();
			CreateHiddenFields();
		}
		/// <summary>
		/// Returns the stored value, or defaultValue when the key is missing or holds null. The
		/// cast throws if a value of a different type was stored under the key.
		/// </summary>
		T GetViewState<T>(string key, T defaultValue)
		{
			if (!ViewState.TryGetValue(key, out var value)) {
				value = null;
			}
			if (value == null) {
				value = defaultValue;
			}
			return (T)value;
		}
		/// <summary>
		/// Always false here, so each designTime branch below follows the runtime path.
		/// </summary>
		bool IsDesignTime() { return (false); }
		/// <summary>
		/// True for Alphabetical and CategorizedAlphabetical; Categorized alone keeps descriptor
		/// order.
		/// </summary>
		bool IsAlphabetical() {
			bool result = false;
			if (PropertySort == PropertySort.Alphabetical || PropertySort == PropertySort.CategorizedAlphabetical) {
				result = true;
			}
			return (result);
		}
		/// <summary>
		/// True for Categorized and CategorizedAlphabetical. This also decides whether the entry
		/// tree has a category level.
		/// </summary>
		bool IsCategorized() {
			bool result = false;
			if (PropertySort == PropertySort.Categorized || PropertySort == PropertySort.CategorizedAlphabetical)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Collects the distinct categories of browsable descriptors in first-seen order and turns
		/// each into an entry backed by a placeholder descriptor. The category text serves as both
		/// the entry's name and its display name, and CreateEntries attaches the children later.
		/// </summary>
		PropertyEntryCollection CreateCategoryEntries(TypeDescriptorProvider provider, PropertyDescriptorCollection descriptors)
		{
			PropertyEntryCollection result = new PropertyEntryCollection();
			Dictionary<string, bool> categories = new Dictionary<string, bool>();
			foreach (PropertyDescriptor descriptor in descriptors) {
				if (descriptor.IsBrowsable) {
					string category = descriptor.Category;
					// The dictionary only removes duplicate names; its values are never read.
					if (!categories.ContainsKey(category)) {
						categories.Add(category, true);
					}
				}
			}
			foreach (string category in categories.Keys) {
				PropertyEntry entry = new PropertyEntry(provider.GetProperties(placeholder)["OxED8"], typeof(object), category, category);
				result.Add(entry);
			}
			// Sorting here orders the categories, while CreatePropertyEntries sorts the properties
			// inside each one.
			if (IsAlphabetical()) {
				result.Sort();
			}
			return result;
		}
		/// <summary>
		/// Builds entries for the descriptors of one component, recursing into values whose
		/// converter exposes sub-properties. A non-null category keeps only descriptors of that
		/// category. Null keeps all of them and is used at top level when not categorized and at
		/// every child level. visited and propertyCount are shared across the whole walk, so limits
		/// and cycle checks span every branch. Returns null instead of an empty collection, so
		/// callers treat the entry as a leaf or drop the category.
		/// </summary>
		PropertyEntryCollection CreatePropertyEntries(object component, Dictionary<object, bool> visited, ref int propertyCount, int depth, TypeDescriptorProvider provider, PropertyDescriptorCollection descriptors, string category)
		{
			PropertyEntryCollection result = new PropertyEntryCollection();
			foreach (PropertyDescriptor descriptor in descriptors) {
				// Stops before the entry that would exceed the limit. With a limit of 1000 and
				// 1000 already created, 1001 > 1000 ends this loop, and the parent loops stop at
				// the same test.
				if (maxPropertyCount > 0 && propertyCount + 1 > maxPropertyCount) {
					break;
				}
				// Left null when no category filter is given, so the comparison below then matches
				// every descriptor.
				string descriptorCategory = null;
				if (category != null) {
					descriptorCategory = descriptor.Category;
				}
				if (descriptorCategory == category && descriptor.IsBrowsable) {
					object value = descriptor.GetValue(component);
					bool isVisited;
					// Skips a value currently marked as an ancestor in this walk, which stops
					// reference cycles; null values are always shown.
					if (value == null || !(visited.TryGetValue(value, out isVisited) && isVisited)) {
						Type componentType = component.GetType();
						string name = descriptor.Name;
						string displayName = descriptor.DisplayName;
						PropertyEntry entry = new PropertyEntry(descriptor, componentType, name, displayName);
						if (OverridePropertyAttributes != null) {
							// The handler sees the entry before it is counted or expanded, so a
							// hidden entry costs nothing against MaxPropertyCount.
							OverridePropertyAttributes.Invoke(this, entry);
							if (!entry.IsBrowsable) {
								continue;
							}
						}
						propertyCount++;
						TypeConverter converter = descriptor.Converter;
						// The selected object itself is never expanded again as a child.
						if (value != null && value != selectedObject) {
							// Depth counts from 0 at the top. With a limit of 10, an entry at
							// depth 8 gets children (9 < 10), but one at depth 9 does not (10 < 10
							// fails). A limit of zero or less never stops nesting.
							if (maxPropertyDepth < 1 || depth + 1 < maxPropertyDepth) {
								if (converter.GetPropertiesSupported()) {
									// Marked only while its own subtree is built and unmarked
									// afterwards, so the same object may still appear in separate
									// sibling branches.
									visited[value] = true;
									PropertyDescriptorCollection childDescriptors = provider.GetProperties(value);
									// Child levels pass a null category so all of their properties
									// are kept.
									entry.Children = CreatePropertyEntries(value, visited, ref propertyCount, depth + 1, provider, childDescriptors, null);
									visited[value] = false;
								}
							}
						}
						result.Add(entry);
						// Standard values are collected once per list type and shared by every
						// property that maps to that type.
						if (converter.GetStandardValuesSupported()) {
							Type propertyType = descriptor.PropertyType;
							Type listType = ValueHelper.GetListType(propertyType, converter);
							StandardValueList list;
							if (!standardValues.TryGetValue(listType, out list)) {
								ICollection values = null;
								// A NullReferenceException from the converter is treated as having
								// no standard values; other exceptions propagate.
								try {
									values = converter.GetStandardValues();
								} catch (NullReferenceException) {
								}
								// Empty or missing lists are not cached, so the lookup is tried
								// again for the next property of that type.
								if (values != null && values.Count > 0) {
									bool skipSystemColors = false;
									if (propertyType == typeof(Color) && !ShowSystemColors) {
										skipSystemColors = true;
									}
									System.Text.StringBuilder text = new System.Text.StringBuilder("");
									bool hasCommas = false;
									foreach (object item in values) {
										string itemText = converter.ConvertToInvariantString(item);
										int length = itemText.Length;
										// Commas inside an item are replaced by a marker because
										// items are joined with commas. Items Red and A,B give
										// Red,A{comma}B with hasCommas true, and the list is
										// flagged so the marker can be reversed.
										itemText = itemText.Replace(",", "{comma}");
										if (itemText.Length != length) {
											hasCommas = true;
										}
										// System color names are dropped only when the property is
										// a Color and ShowSystemColors is off; the comma check
										// above still runs for them.
										if (!skipSystemColors || !ValueHelper.IsSystemColor(itemText)) {
											if (text.Length > 0) {
												text.Append(",");
											}
											text.Append(itemText);
										}
									}
									list = new StandardValueList(text.ToString(), hasCommas);
									standardValues.Add(listType, list);
								}
							}
						}
					}
				}
			}
			// Sorting happens after children are built, so it reorders display only and not the
			// order in which the limit was counted.
			if (IsAlphabetical()) {
				result.Sort();
			}
			if (result.Count == 0) {
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Writes the control's font settings as a nested Font object inside the given JSON writer.
		/// </summary>
		void WriteFont(JsonObjectWriter writer)
		{
			JsonObjectWriter font = writer.CreateChild();
			font.AddBool("Bold", Font.Bold, false);
			font.AddBool("Italic", Font.Italic, false);
			font.Add("Names", string.Join(",", Font.Names), null);
			font.AddBool("Overline", Font.Overline, false);
			font.Add("Size", Font.Size, null);
			font.AddBool("Strikeout", Font.Strikeout, false);
			font.AddBool("Underline", Font.Underline, false);
			writer.AddObject("Font", font);
		}
		/// <summary>
		/// Serializes the base control's style properties for RenderControlProperties, including
		/// the nested font object.
		/// </summary>
		void WriteControlProperties(JsonObjectWriter writer)
		{
			writer.Add("AccessKey", AccessKey, null);
			writer.AddColor("BackColor", BackColor);
			writer.AddColor("BorderColor", BorderColor);
			writer.Add("BorderStyle", BorderStyle.ToString(), "NotSet");
			writer.Add("BorderWidth", BorderWidth, null);
			writer.AddBool("Enabled", Enabled, true);
			WriteFont(writer);
			writer.AddColor("ForeColor", ForeColor);
			writer.Add("Height", Height, null);
			writer.Add("ToolTip", ToolTip, null);
			writer.Add("Width", Width, null);
		}
		/// <summary>
		/// Writes one image for the given type: an img element when a URL is configured, otherwise
		/// an empty div. The div's class is the prefix plus the image name plus Image, for example
		/// cwpgPlusImage for a collapsed expander. Both forms carry data-iwpgcg with the lower-case
		/// image name, such as plus, so the client can find either one.
		/// </summary>
		void RenderImage(HtmlWriter writer, ImageType imageType, string onClick, string attributes)
		{
			string imageUrl = null;
			string imageName = null;
			switch (imageType) {
				case ImageType.Collapsed:
					imageUrl = CollapsedImageUrl;
					imageName = "Plus";
					break;
				case ImageType.Expanded:
					imageUrl = ExpandedImageUrl;
					imageName = "Minus";
					break;
				case ImageType.Dropdown:
					imageUrl = DropdownImageUrl;
					imageName = "Arrow";
					break;
				case ImageType.Picker:
					imageUrl = PickerImageUrl;
					imageName = "Ellipsis";
					break;
				case ImageType.Changed:
					imageUrl = ChangedImageUrl;
					imageName = "Dirty";
					break;
				case ImageType.Error:
					imageUrl = ErrorImageUrl;
					imageName = "Exclamation";
					break;
			}
			// Types outside the switch leave imageName null and write nothing.
			if (imageName != null) {
				string imageKey = imageName.ToLower();
				if (!string.IsNullOrEmpty(imageUrl)) {
					writer.Write("<img alt=\"\"");
				} else {
					writer.Write("<div class=\"");
					RenderClassPrefix(writer);
					writer.Write(imageName);
					writer.Write("Image\"");
				}
				writer.Write(" data-iwpgcg=\"");
				writer.Write(imageKey);
				writer.Write("\"");
				if (onClick != null) {
					writer.Write(" onclick=\"");
					writer.Write(onClick);
					writer.Write("\"");
				}
				if (!string.IsNullOrEmpty(imageUrl)) {
					writer.Write(" src=\"");
					writer.Write(ResolveUrl(imageUrl));
					writer.Write("\"");
				}
				// Extra attributes are written unescaped. In IncludeScript mode they are script
				// fragments from GetScriptExpression, so escaping is paused around them;
				// ObjectValues mode drops them.
				if (attributes != null) {
					if (RenderMode == RenderMode.Complete) {
						writer.Write(attributes);
					} else if (RenderMode == RenderMode.IncludeScript) {
						writer.SetScriptEscape(false);
						writer.Write(attributes);
						writer.SetScriptEscape(true);
					}
				}
				if (!string.IsNullOrEmpty(imageUrl)) {
					writer.Write(" />");
				} else {
					writer.Write("></div>");
				}
			}
		}
		/// <summary>
		/// Breaks out of the JavaScript string being built for document.write, concatenates an
		/// expression and reopens the string. For example, ("iwpgYQ", false, true) yields
		/// "+iwpgVX.iwpgYQ+", where iwpgVX is the parsed settings object. encode wraps the
		/// expression in iwpgUN(...).
		/// </summary>
		string GetScriptExpression(string expression, bool encode, bool fromSettings)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder("");
			result.Append("\"+");
			if (encode) {
				result.Append("iwpgUN(");
			}
			if (fromSettings) {
				result.Append("iwpgVX.");
			}
			result.Append(expression);
			if (encode) {
				result.Append(")");
			}
			result.Append("+\"");
			return result.ToString();
		}
		/// <summary>
		/// Escaping is paused so the quotes and plus signs reach the script verbatim, then turned
		/// back on because the surrounding markup is written inside a script string.
		/// </summary>
		void RenderScriptExpression(HtmlWriter writer, string expression, bool encode, bool fromSettings)
		{
			writer.SetScriptEscape(false);
			string result = GetScriptExpression(expression, encode, fromSettings);
			writer.Write(result);
			writer.SetScriptEscape(true);
		}
		/// <summary>
		/// Opens a ternary inside the document.write string. Together with RenderConditionEnd, text
		/// written between the two calls becomes "+(cond?"text":"")+", so the client includes it
		/// only when cond is true. Calls must be paired, and the text between them is written with
		/// escaping on.
		/// </summary>
		void RenderConditionStart(HtmlWriter writer, string condition, bool fromSettings)
		{
			writer.SetScriptEscape(false);
			writer.Write("\"+(");
			if (fromSettings)
			{
				writer.Write("iwpgVX.");
			}
			writer.Write(condition);
			writer.Write("?\"");
			writer.SetScriptEscape(true);
		}
		void RenderConditionEnd(HtmlWriter writer)
		{
			writer.SetScriptEscape(false);
			writer.Write("\":\"\")+\"");
			writer.SetScriptEscape(true);
		}
		/// <summary>
		/// In ObjectValues mode nothing is written, since that mode emits no markup that uses
		/// classes.
		/// </summary>
		void RenderClassPrefix(HtmlWriter writer)
		{
			if (RenderMode == RenderMode.Complete)
			{
				writer.Write(CustomClassPrefix);
			}
			else if (RenderMode == RenderMode.IncludeScript)
			{
				RenderScriptExpression(writer, "iwpgYQ", false, true);
			}
		}
		/// <summary>
		/// Complete mode lets the builder produce the whole attribute. IncludeScript writes the
		/// style text unescaped because its values may be script expressions, and it skips the
		/// attribute when the text is empty.
		/// </summary>
		void RenderStyle(HtmlWriter writer, StyleBuilder style)
		{
			if (RenderMode == RenderMode.Complete) {
				string attribute = style.ToStyleAttribute();
				writer.Write(attribute);
			} else if (RenderMode == RenderMode.IncludeScript) {
				string styleText = style.ToStyleString();
				if (styleText.Length > 0) {
					writer.Write(" ");
					writer.Write("style");
					writer.Write("=\"");
					writer.SetScriptEscape(false);
					writer.Write(styleText);
					writer.SetScriptEscape(true);
					writer.Write("\"");
				}
			}
		}
		/// <summary>
		/// Opens a client function named after ClientID and fills in its setup. The function reads
		/// the hidden settings span written by RenderSettings, parses it into iwpgVX and turns the
		/// compressed flag strings into per-row arrays. It then starts a document.write string that
		/// the rest of rendering fills, and escaping is left on for the markup that follows.
		/// </summary>
		void RenderScriptStart(HtmlWriter writer)
		{
			string renderFunction = string.Format("{0}_Render()", ClientID);
			string settingsId = string.Format("{0}_iwpgHZ", ClientID);
			writer.Write("/*! Copyright (c) 2000-2024 Norsarex, Inc. */");
			writer.Write("\r\n");
			writer.Write("function ");
			writer.Write(renderFunction);
			writer.Write("{");
			writer.Write("var iwpgMU=document.getElementById(\"");
			writer.Write(settingsId);
			writer.Write("\");");
			writer.Write("var iwpgNK=iwpgRZ(iwpgMU.innerHTML);");
			writer.Write("var iwpgVX=JSON.parse(iwpgNK);");
			// The help pane flag mirrors RenderSettings, which sends "0" for any non-positive row
			// count.
			writer.Write("var iwpgWH=(iwpgVX.iwpgGI!=\"0\");");
			writer.Write("var iwpgGX=iwpgQY(iwpgVX.iwpgJT);");
			writer.Write("var iwpgOS=iwpgQY(iwpgVX.iwpgIW);");
			// The inline style is written with escaping on, so its quotes are escaped inside the
			// string literal being built.
			writer.Write("var iwpgAY=iwpgEC(iwpgOS,\"\",\"");
			writer.SetScriptEscape(true);
			writer.Write(" style=\"display:none;\"");
			writer.SetScriptEscape(false);
			writer.Write("\");");
			writer.Write("var iwpgSE=iwpgEC(iwpgOS,\"");
			writer.SetScriptEscape(true);
			writer.Write(" style=\"display:none;\"");
			writer.SetScriptEscape(false);
			writer.Write("\",\"\");");
			writer.Write("var iwpgBO=iwpgQY(iwpgVX.iwpgBU);");
			writer.Write("var iwpgPW=iwpgQY(iwpgVX.iwpgPO);");
			writer.Write("var iwpgWW=iwpgEC(iwpgPW,\"");
			writer.Write("inherit");
			writer.Write("\",iwpgVX.iwpgFP);");
			writer.Write("var iwpgFV=iwpgQY(iwpgVX.iwpgEU);");
			writer.Write("var iwpgHC=iwpgVX.iwpgVD.toString();");
			writer.Write("var iwpgCI=iwpgVX.iwpgOU.length;");
			// From here until RenderScriptEnd, all markup is part of one string literal.
			writer.Write("document.write(\"");
			writer.SetScriptEscape(true);
		}
		/// <summary>
		/// Closes the document.write string and the function, then calls the function at once.
		/// </summary>
		void RenderScriptEnd(HtmlWriter writer)
		{
			string renderFunction = string.Format("{0}_Render()", ClientID);
			writer.SetScriptEscape(false);
			writer.Write("\");");
			writer.Write("}");
			writer.Write(renderFunction);
			writer.Write(";");
		}
		/// <summary>
		/// Complete and ObjectValues start with the about text, while IncludeScript opens the
		/// script instead. Complete and IncludeScript then open the reset wrapper and control div,
		/// which RenderEndControl closes. ObjectValues writes only hidden data spans.
		/// </summary>
		void RenderBeginControl(HtmlWriter writer)
		{
			bool designTime = IsDesignTime();
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues || designTime) {
				writer.Write("\r\n");
				string about = productInfo.GetAbout(true);
				writer.Write(about);
				writer.Write("\r\n");
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptStart(writer);
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript || designTime) {
				writer.Write("<div");
				writer.Write(" class=\"cwpgReset\"");
				writer.Write(">");
				if (!designTime) {
					writer.Write("<div class=\"");
					RenderClassPrefix(writer);
					writer.Write("Control\" data-iwpgil=\"true\" id=\"");
					writer.Write(ClientID);
					writer.Write("\">");
				}
			} else if (RenderMode == RenderMode.ObjectValues) {
				// These spans carry the settings, values, expand state and control properties for
				// a script to read. The settings span id matches what RenderScriptStart looks up.
				RenderSettings(writer);
				RenderValues(writer);
				RenderExpandState(writer);
				RenderControlProperties(writer);
			}
		}
		/// <summary>
		/// Writes the grid's outer structure: two id-bearing placeholder divs, the scrolling
		/// container with data attributes for colors, class prefix, help link text and update mode,
		/// and a one-row loading table. It ends with a hidden table left open for RenderRows and
		/// closed by RenderGridEnd. Each setting comes from properties in Complete mode or from
		/// settings expressions in IncludeScript mode.
		/// </summary>
		void RenderGridStart(HtmlWriter writer)
		{
			writer.Write("<div style=\"float:left;\">");
			string id = string.Format("{0}_iwpgKB", ClientID);
			writer.Write("<div");
			writer.Write(" id=\"");
			writer.Write(id);
			writer.Write("\">");
			writer.Write("</div>");
			id = string.Format("{0}_iwpgQB", ClientID);
			writer.Write("<div");
			writer.Write(" id=\"");
			writer.Write(id);
			writer.Write("\" onkeydown=\"iwpgPP(this, event);\" tabindex=\"");
			if (RenderMode == RenderMode.Complete) {
				writer.WriteNumber(TabIndex);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgKT", false, true);
			}
			writer.Write("\">");
			writer.Write("</div>");
			writer.Write("</div>");
			id = string.Format("{0}_iwpgXQ", ClientID);
			writer.Write("<div");
			writer.Write(" data-iwpgwa=\"");
			if (RenderMode == RenderMode.Complete) {
				string containerColor = ColorTranslator.ToHtml(ContainerColor);
				writer.Write(containerColor);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgVB", false, true);
			}
			writer.Write("\"");
			writer.Write(" data-iwpgva=\"");
			RenderClassPrefix(writer);
			writer.Write("\"");
			writer.Write(" data-iwpgke=\"");
			if (RenderMode == RenderMode.Complete) {
				string errorColor = ColorTranslator.ToHtml(ErrorColor);
				writer.Write(errorColor);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgFP", false, true);
			}
			writer.Write("\"");
			writer.Write(" data-iwpgur=\"");
			if (RenderMode == RenderMode.Complete) {
				string helpLinkText = HtmlText.Encode(HelpLinkText);
				writer.Write(helpLinkText);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgPL", true, true);
			}
			writer.Write("\"");
			writer.Write(" data-iwpgch=\"true\"");
			writer.Write(" data-iwpgrs=\"");
			if (RenderMode == RenderMode.Complete) {
				bool allProperties = UpdateMode == UpdateMode.AllProperties;
				writer.WriteBool(allProperties);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgCJ", false, true);
			}
			writer.Write("\"");
			writer.Write(" data-iwpgjn=\"");
			if (RenderMode == RenderMode.Complete) {
				bool noUpdates = UpdateMode == UpdateMode.None;
				writer.WriteBool(noUpdates);
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgSY", false, true);
			}
			writer.Write("\"");
			writer.Write(" class=\"");
			RenderClassPrefix(writer);
			writer.Write("Container\" id=\"");
			writer.Write(id);
			writer.Write("\" onscroll=\"iwpgWK();\"");
			StyleBuilder style = new StyleBuilder();
			string backColor = null;
			if (RenderMode == RenderMode.Complete) {
				backColor = ColorTranslator.ToHtml(BackColor);
				// An empty result from ColorTranslator.ToHtml, as for Color.Empty, falls back to
				// white; RenderSettings applies the same rule.
				if (string.IsNullOrEmpty(backColor)) {
					backColor = "white";
				}
				style.Add("background-color", backColor);
				bool hasWidth = !string.IsNullOrEmpty(Width);
				bool hasHeight = !string.IsNullOrEmpty(Height);
				// Scrolling follows which sizes are set. Both give overflow auto, Width alone
				// scrolls horizontally, Height alone scrolls vertically, and neither adds no rule.
				if (hasWidth && hasHeight) {
					style.Add("overflow", "auto");
				} else if (hasWidth) {
					style.Add("overflow-x", "auto");
				} else if (hasHeight) {
					style.Add("overflow-y", "auto");
				}
			} else if (RenderMode == RenderMode.IncludeScript) {
				// The script side always sets both overflow axes, with RenderSettings supplying
				// auto or visible for each.
				backColor = GetScriptExpression("iwpgZV", false, true);
				style.Add("background-color", backColor);
				string overflowX = GetScriptExpression("iwpgZE", false, true);
				style.Add("overflow-x", overflowX);
				string overflowY = GetScriptExpression("iwpgDB", false, true);
				style.Add("overflow-y", overflowY);
			}
			RenderStyle(writer, style);
			writer.Write(">");
			id = string.Format("{0}_iwpgLT", ClientID);
			writer.Write("<table class=\"");
			RenderClassPrefix(writer);
			writer.Write("Table\" id=\"");
			writer.Write(id);
			writer.Write("\"");
			style.Clear();
			if (RenderMode == RenderMode.Complete) {
				// The loading table uses category colors when categorized. Otherwise it reuses the
				// container background and the fore color, defaulting to black.
				if (IsCategorized()) {
					style.AddColor("background-color", CategoryBackColor);
					style.AddColor("color", CategoryForeColor);
				} else {
					string foreColor = ColorTranslator.ToHtml(ForeColor);
					if (string.IsNullOrEmpty(foreColor)) {
						foreColor = "black";
					}
					style.Add("background-color", backColor);
					style.Add("color", foreColor);
				}
			} else if (RenderMode == RenderMode.IncludeScript) {
				string categoryBackColor = GetScriptExpression("iwpgJC", false, true);
				style.Add("background-color", categoryBackColor);
				string categoryForeColor = GetScriptExpression("iwpgXI", false, true);
				style.Add("color", categoryForeColor);
			}
			RenderStyle(writer, style);
			writer.Write(">");
			writer.Write("<tr>");
			writer.Write("<td class=\"");
			RenderClassPrefix(writer);
			writer.Write("Loading\">");
			writer.Write("&nbsp;");
			if (RenderMode == RenderMode.Complete) {
				if (!string.IsNullOrEmpty(LoadingText)) {
					string loadingText = HtmlText.Encode(LoadingText);
					writer.Write(loadingText);
				}
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptExpression(writer, "iwpgZY", true, true);
			}
			writer.Write("&nbsp;");
			writer.Write("</td>");
			writer.Write("</tr>");
			writer.Write("</table>");
			id = string.Format("{0}_iwpgVK", ClientID);
			writer.Write("<table class=\"");
			RenderClassPrefix(writer);
			writer.Write("Table\" id=\"");
			writer.Write(id);
			writer.Write("\"");
			style.Clear();
			// Hidden until the client script shows it; RenderRows writes its rows.
			style.Add("display", "none");
			RenderStyle(writer, style);
			writer.Write(">");
		}
		/// <summary>
		/// Text of the entry's default value: HTML notation for colors, ToString otherwise, and an
		/// empty string when there is no default.
		/// </summary>
		string GetValueText(PropertyEntry entry)
		{
			string result = "";
			if (entry.DefaultValue != null) {
				if (entry.DefaultValue is Color) {
					result = ColorTranslator.ToHtml((Color)entry.DefaultValue);
				} else {
					result = entry.DefaultValue.ToString();
				}
			}
			return (result);
		}
		/// <summary>
		/// Run-length encodes one boolean per entry, visiting entries depth-first in the same order
		/// RenderRows assigns row indexes. Runs alternate starting from false and are carried
		/// through current and runLength across recursion, so the first run may be 0. Example:
		/// flags true, true, false give 0, then 2, and GetCompressedFlags appends the final 1,
		/// producing 0,2,1.
		/// </summary>
		void CompressFlags(System.Text.StringBuilder output, CompressedType type, ref bool current, ref int runLength, PropertyEntry parent, PropertyEntryCollection entries)
		{
			foreach (PropertyEntry entry in entries) {
				bool flag = false;
				switch (type) {
					case CompressedType.Hides:
						// Only the immediate parent is checked: a row is hidden when its own
						// parent is collapsed.
						if (parent != null && !parent.IsExpanded) {
							flag = true;
						}
						break;
					case CompressedType.Expands:
						flag = entry.IsExpanded;
						break;
					case CompressedType.HasErrors:
						flag = entry.HasChildErrors;
						break;
					case CompressedType.Errors:
						flag = entry.HasError;
						break;
					case CompressedType.Updates:
						flag = entry.HasChanged;
						break;
				}
				if (flag == current) {
					runLength++;
				} else {
					// A run is written only when the flag changes; GetCompressedFlags writes the
					// run still open at the end.
					if (output.Length > 0) {
						output.Append(",");
					}
					output.Append(runLength);
					current = flag;
					runLength = 1;
				}
				if (entry.Children != null) {
					CompressFlags(output, type, ref current, ref runLength, entry, entry.Children);
				}
			}
		}
		/// <summary>
		/// Seeds the encoding with false and zero, so an empty tree gives "0".
		/// </summary>
		string GetCompressedFlags(CompressedType type)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder("");
			bool current = false;
			int runLength = 0;
			if (propertyEntries != null) {
				CompressFlags(result, type, ref current, ref runLength, null, propertyEntries);
			}
			if (result.Length > 0) {
				result.Append(",");
			}
			result.Append(runLength);
			return result.ToString();
		}
		/// <summary>
		/// Writes one table row per entry, depth-first, incrementing rowIndex after each row so it
		/// indexes the per-row arrays built from the compressed flags. In Complete mode the state
		/// comes from the entry. In IncludeScript mode each flag becomes a ternary over the client
		/// array at this row index.
		/// </summary>
		void RenderRows(HtmlWriter writer, ref int rowIndex, int depth, PropertyEntry parent, PropertyEntryCollection entries)
		{
			foreach (PropertyEntry entry in entries) {
				writer.Write("<tr");
				string condition;
				if (RenderMode == RenderMode.Complete) {
					// Rows under a collapsed parent are marked so they start hidden.
					if (parent != null && !parent.IsExpanded) {
						writer.Write(" data-iwpgns=\"true\"");
					}
				} else if (RenderMode == RenderMode.IncludeScript) {
					condition = string.Format("iwpgGX[{0}]", rowIndex);
					RenderConditionStart(writer, condition, false);
					writer.Write(" data-iwpgns=\"true\"");
					RenderConditionEnd(writer);
				}
				string expression;
				StyleBuilder style = new StyleBuilder();
				if (entry.IsCategory) {
					if (RenderMode == RenderMode.Complete) {
						style.AddColor("background-color", CategoryBackColor);
						style.AddColor("color", CategoryForeColor);
					} else if (RenderMode == RenderMode.IncludeScript) {
						string categoryBackColor = GetScriptExpression("iwpgJC", false, true);
						style.Add("background-color", categoryBackColor);
						string categoryForeColor = GetScriptExpression("iwpgXI", false, true);
						style.Add("color", categoryForeColor);
					}
					RenderStyle(writer, style);
				}
				writer.Write(">");
				writer.Write("<td class=\"");
				RenderClassPrefix(writer);
				writer.Write("Name");
				if (entry.IsCategory) {
					writer.Write(" ");
					RenderClassPrefix(writer);
					writer.Write("Category");
				}
				writer.Write("\"");
				// The real property name is only written when it differs from the shown name.
				if (entry.PropertyName != entry.DisplayName) {
					string propertyName = HtmlText.Encode(entry.PropertyName);
					writer.Write(" data-iwpgez=\"");
					writer.Write(propertyName);
					writer.Write("\"");
				}
				if (entry.IsCategory) {
					writer.Write(" data-iwpgux=\"true\"");
				}
				// Descriptions and help links only matter with a help pane. In IncludeScript mode
				// they are always written, wrapped in a condition on the script's help pane flag.
				if (HelpRowCount > 0 || RenderMode == RenderMode.IncludeScript) {
					if (RenderMode == RenderMode.IncludeScript) {
						RenderConditionStart(writer, "iwpgWH", false);
					}
					string encoded;
					if (entry.IsCategory) {
						writer.Write(" data-iwpgqj=\"");
						if (RenderMode == RenderMode.Complete) {
							encoded = HtmlText.Encode(CategoryDescription);
							writer.Write(encoded);
						} else if (RenderMode == RenderMode.IncludeScript) {
							RenderScriptExpression(writer, "iwpgKF", true, true);
						}
						writer.Write("\"");
					} else {
						string description;
						// Rows flagged IsBrowserProperty show one of two fixed notices, chosen by
						// LicenseState.Mode, instead of their own description.
						if (entry.IsBrowserProperty) {
							string notice;
							if (LicenseState.Mode == 0) {
								notice = LicenseState.Decode("Uijt!tpguxbsf!jt!gps!uif!qvsqptf!pg!fwbmvbujpo!pomz-!boe!dboopu!cf!vtfe!jo!qspevdujpo!fowjsponfout/");
							} else {
								notice = LicenseState.Decode("Zpvs!tpguxbsf!mjdfotf!jt!opu!bwbjmbcmf/!Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm!gps!npsf!jogpsnbujpo/");
							}
							description = notice;
						} else {
							description = entry.Description;
						}
						if (!string.IsNullOrEmpty(description)) {
							encoded = HtmlText.Encode(description);
							writer.Write(" data-iwpgqj=\"");
							writer.Write(encoded);
							writer.Write("\"");
						}
					}
					string helpLink = entry.HelpLink;
					if (!string.IsNullOrEmpty(helpLink)) {
						encoded = HtmlText.Encode(helpLink);
						writer.Write(" data-iwpglg=\"");
						writer.Write(encoded);
						writer.Write("\"");
					}
					if (RenderMode == RenderMode.IncludeScript) {
						RenderConditionEnd(writer);
					}
				}
				if (RenderMode == RenderMode.Complete) {
					if (entry.HasChildErrors) {
						writer.Write(" data-iwpgrx=\"true\"");
					}
				} else if (RenderMode == RenderMode.IncludeScript) {
					condition = string.Format("iwpgBO[{0}]", rowIndex);
					RenderConditionStart(writer, condition, false);
					writer.Write(" data-iwpgrx=\"true\"");
					RenderConditionEnd(writer);
				}
				writer.Write(" onclick=\"iwpgWT(this);\"");
				// Indentation is 16 pixels per depth plus 16 for rows without children, so leaf
				// names line up past the expander image; a leaf at depth 1 gets 32 pixels.
				int indent = depth * 16;
				if (entry.Children == null) {
					indent += 16;
				}
				style.Clear();
				// Read-only leaves take ReadOnlyColor in both modes. Other rows get the error
				// color in Complete mode when they failed, or a per-row color from the script's
				// iwpgWW array.
				if (entry.IsReadOnly && !entry.IsCategory && entry.Children == null) {
					style.AddColor("color", ReadOnlyColor);
				} else if (RenderMode == RenderMode.Complete) {
					if (entry.HasError) {
						style.AddColor("color", ErrorColor);
					}
				} else if (RenderMode == RenderMode.IncludeScript) {
					expression = string.Format("iwpgWW[{0}]", rowIndex);
					string color = GetScriptExpression(expression, false, false);
					style.Add("color", color);
				}
				if (indent > 0) {
					style.AddPixels("text-indent", indent);
				}
				RenderStyle(writer, style);
				writer.Write(">");
				if (entry.Children != null) {
					string collapsedAttributes = null;
					string expandedAttributes = null;
					// Both expander images are written and one is hidden, so the client can switch
					// them without re-rendering.
					if (RenderMode == RenderMode.Complete) {
						collapsedAttributes = entry.IsExpanded ? " style=\"display:none;\"" : "";
						expandedAttributes = entry.IsExpanded ? "" : " style=\"display:none;\"";
					} else if (RenderMode == RenderMode.IncludeScript) {
						expression = string.Format("iwpgAY[{0}]", rowIndex);
						collapsedAttributes = GetScriptExpression(expression, false, false);
						expression = string.Format("iwpgSE[{0}]", rowIndex);
						expandedAttributes = GetScriptExpression(expression, false, false);
					}
					RenderImage(writer, ImageType.Collapsed, "iwpgOV(this);", collapsedAttributes);
					RenderImage(writer, ImageType.Expanded, "iwpgKA(this);", expandedAttributes);
				}
				string displayName = HtmlText.Encode(entry.DisplayName);
				writer.Write(displayName);
				writer.Write("</td>");
				writer.Write("<td class=\"");
				RenderClassPrefix(writer);
				writer.Write("Value");
				if (entry.IsCategory) {
					writer.Write(" ");
					RenderClassPrefix(writer);
					writer.Write("Category");
				}
				writer.Write("\"");
				// In Complete mode a changed marker wins over an error, while the script
				// conditions are independent of each other.
				if (RenderMode == RenderMode.Complete) {
					if (entry.HasChanged) {
						writer.Write(" data-iwpgaw=\"true\"");
					} else if (entry.HasError) {
						if (!ShowErrorImages) {
							writer.Write(" data-iwpgwc=\"true\"");
						}
						writer.Write(" data-iwpgxx=\"true\"");
					}
				} else if (RenderMode == RenderMode.IncludeScript) {
					condition = string.Format("iwpgFV[{0}]", rowIndex);
					RenderConditionStart(writer, condition, false);
					writer.Write(" data-iwpgaw=\"true\"");
					RenderConditionEnd(writer);
					condition = string.Format("iwpgPW[{0}]&&!iwpgVX.iwpgKQ", rowIndex);
					RenderConditionStart(writer, condition, false);
					writer.Write(" data-iwpgwc=\"true\"");
					RenderConditionEnd(writer);
					condition = string.Format("iwpgPW[{0}]", rowIndex);
					RenderConditionStart(writer, condition, false);
					writer.Write(" data-iwpgxx=\"true\"");
					RenderConditionEnd(writer);
				}
				PropertyDescriptor descriptor = entry.Descriptor;
				Type propertyType = descriptor.PropertyType;
				// Pickers and dropdowns are only attached to writable entries.
				if (!entry.IsReadOnly) {
					TypeConverter converter;
					if (entry.PickerStyle != PickerStyle.None) {
						string pickerStyle = entry.PickerStyle.ToString();
						writer.Write(" data-iwpggd=\"");
						writer.Write(pickerStyle.ToLower());
						writer.Write("\"");
						hasPickers = true;
					}
					converter = descriptor.Converter;
					if (converter.GetStandardValuesSupported()) {
						Type listType = ValueHelper.GetListType(propertyType, converter);
						StandardValueList list;
						// Only lists cached during building get a list id. Marking the list used
						// makes RenderDropdowns write it, and its span id matches this attribute.
						if (standardValues.TryGetValue(listType, out list)) {
							string listId = ValueHelper.GetListId(ClientID, listType);
							writer.Write(" data-iwpgfj=\"");
							writer.Write(listId);
							writer.Write("\"");
							if (converter.GetStandardValuesExclusive()) {
								writer.Write(" data-iwpgya=\"true\"");
							}
							string keyValue = entry.KeyValue;
							// A key from ResolveKeyValue is passed along with the looked-up
							// display text, flagged as a color or image key where applicable.
							if (keyValue != null) {
								if (entry.IsColorValue) {
									writer.Write(" data-iwpggg=\"true\"");
								} else if (entry.IsImageValue) {
									writer.Write(" data-iwpgok=\"true\"");
								}
								keyValue = HtmlText.Encode(keyValue);
								writer.Write(" data-iwpgmz=\"");
								writer.Write(keyValue);
								writer.Write("\"");
							}
							list.IsUsed = true;
						}
					}
				}
				// Read-only and parent rows are flagged as not directly editable.
				if (entry.IsReadOnly || entry.Children != null) {
					writer.Write(" data-iwpgdq=\"true\"");
				}
				writer.Write(" onclick=\"iwpgHQ(this);\"");
				if (entry.IsReadOnly && !entry.IsCategory && entry.Children == null) {
					style.Clear();
					style.AddColor("color", ReadOnlyColor);
					RenderStyle(writer, style);
				}
				writer.Write(">");
				string valueText = HtmlText.Encode(entry.Value);
				// Color values get a swatch span before the text. For key-value colors the key,
				// not the display text, feeds ValueHelper.ToCssColor, and an empty value leaves
				// the swatch without a background.
				if (propertyType == typeof(Color) || entry.IsColorValue) {
					style.Clear();
					string colorText = valueText;
					if (entry.IsColorValue) {
						colorText = entry.KeyValue;
					}
					if (colorText.Length > 0) {
						string cssColor = ValueHelper.ToCssColor(colorText);
						style.Add("background-color", cssColor);
					}
					writer.Write("<span class=\"");
					RenderClassPrefix(writer);
					writer.Write("Color\"");
					RenderStyle(writer, style);
					writer.Write(">&nbsp;&nbsp;&nbsp;&nbsp;</span><span>&nbsp;</span>");
				} else if (entry.IsImageValue) {
					string imageUrl = entry.KeyValue;
					// An empty key falls back to a fixed inline data URI, so the img element still
					// has a source.
					if (imageUrl == "") {
						imageUrl = "data:image/gif;base64,R0lGODlhAQABAIAAAAAAAAAAACH5BAEBAAAALAAAAAABAAEAAAICRAEAOw==";
					}
					writer.Write("<img alt=\"\" class=\"");
					RenderClassPrefix(writer);
					writer.Write("Image\" src=\"");
					writer.Write(imageUrl);
					writer.Write("\" /><span>&nbsp;</span>");
				}
				writer.Write(valueText);
				writer.Write("</td>");
				writer.Write("<td class=\"");
				RenderClassPrefix(writer);
				writer.Write("Icon");
				if (entry.IsCategory) {
					writer.Write(" ");
					RenderClassPrefix(writer);
					writer.Write("Category");
				}
				writer.Write("\" onclick=\"iwpgMS(this);\">");
				writer.Write("</td>");
				writer.Write("</tr>");
				// rowIndex moves on before recursing, so children take the indexes right after
				// their parent, matching the CompressFlags order.
				rowIndex++;
				if (entry.Children != null) {
					RenderRows(writer, ref rowIndex, depth + 1, entry, entry.Children);
				}
			}
		}
		/// <summary>
		/// Writes leaf values as JSON keyed by property name, nesting a child object for each entry
		/// that has children. A leaf prefers its key value over its display text. A failed leaf
		/// gets "{edesc}" and its description appended, where ApplyUpdateResults set the
		/// description to the error message; posted text abc with message M becomes abc{edesc}M.
		/// </summary>
		void WriteValues(JsonObjectWriter writer, PropertyEntryCollection entries)
		{
			foreach (PropertyEntry entry in entries) {
				if (entry.Children == null) {
					string value = entry.KeyValue;
					if (value == null) {
						value = entry.Value;
					}
					if (entry.HasError) {
						System.Text.StringBuilder text = new System.Text.StringBuilder("");
						text.Append(value);
						text.Append("{edesc}");
						text.Append(entry.Description);
						value = text.ToString();
					}
					string valueText = GetValueText(entry);
					writer.Add(entry.PropertyName, value, valueText);
				} else {
					JsonObjectWriter child = writer.CreateChild();
					WriteValues(child, entry.Children);
					writer.AddObject(entry.PropertyName, child);
				}
			}
		}
		/// <summary>
		/// Closes the table and container opened by RenderGridStart, then writes the separator and
		/// help pane, both hidden at first. They are omitted in Complete mode when HelpRowCount is
		/// zero or less, and wrapped in a condition on the help flag in IncludeScript mode.
		/// </summary>
		void RenderGridEnd(HtmlWriter writer)
		{
			writer.Write("</table>");
			writer.Write("</div>");
			if (HelpRowCount > 0 || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionStart(writer, "iwpgWH", false);
				}
				string id = string.Format("{0}_iwpgVP", ClientID);
				writer.Write("<div class=\"");
				RenderClassPrefix(writer);
				writer.Write("Separator\" id=\"");
				writer.Write(id);
				writer.Write("\"");
				StyleBuilder style = new StyleBuilder();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("background-color", SeparatorColor);
				} else if (RenderMode == RenderMode.IncludeScript) {
					string separatorColor = GetScriptExpression("iwpgAB", false, true);
					style.Add("background-color", separatorColor);
				}
				style.Add("display", "none");
				RenderStyle(writer, style);
				writer.Write(">");
				writer.Write("</div>");
				id = string.Format("{0}_iwpgDF", ClientID);
				writer.Write("<div class=\"");
				RenderClassPrefix(writer);
				writer.Write("Help\" data-iwpgfx=\"");
				if (RenderMode == RenderMode.Complete) {
					writer.WriteNumber(HelpRowCount);
				} else if (RenderMode == RenderMode.IncludeScript) {
					RenderScriptExpression(writer, "iwpgGI", false, true);
				}
				writer.Write("\" id=\"");
				writer.Write(id);
				writer.Write("\"");
				style.Clear();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("background-color", HelpBackColor);
					style.AddColor("color", HelpForeColor);
				} else if (RenderMode == RenderMode.IncludeScript) {
					string helpBackColor = GetScriptExpression("iwpgZH", false, true);
					style.Add("background-color", helpBackColor);
					string helpForeColor = GetScriptExpression("iwpgOA", false, true);
					style.Add("color", helpForeColor);
				}
				style.Add("display", "none");
				RenderStyle(writer, style);
				writer.Write(">");
				writer.Write("</div>");
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionEnd(writer);
				}
			}
		}
		/// <summary>
		/// Writes one shared hidden dropdown container before the first used list, then each used
		/// list as a hidden span holding its comma-joined values. Lists no writable row referred to
		/// are left out, so this must run after RenderRows.
		/// </summary>
		void RenderDropdowns(HtmlWriter writer)
		{
			bool dropdownRendered = false;
			foreach (Type listType in standardValues.Keys) {
				StandardValueList list = standardValues[listType];
				if (list.IsUsed) {
					string id;
					if (!dropdownRendered) {
						id = string.Format("{0}_iwpgAX", ClientID);
						writer.Write("<div class=\"");
						RenderClassPrefix(writer);
						writer.Write("Dropdown\" id=\"");
						writer.Write(id);
						writer.Write("\"");
						StyleBuilder style = new StyleBuilder();
						if (RenderMode == RenderMode.Complete) {
							style.AddColor("background-color", DropdownBackColor);
							style.AddColor("color", DropdownForeColor);
						} else if (RenderMode == RenderMode.IncludeScript) {
							string dropdownBackColor = GetScriptExpression("iwpgXW", false, true);
							style.Add("background-color", dropdownBackColor);
							string dropdownForeColor = GetScriptExpression("iwpgIG", false, true);
							style.Add("color", dropdownForeColor);
						}
						style.Add("display", "none");
						RenderStyle(writer, style);
						writer.Write(" tabindex=\"0\">");
						writer.Write("</div>");
						dropdownRendered = true;
					}
					id = ValueHelper.GetListId(ClientID, listType);
					writer.Write("<span");
					// Flags lists whose items had commas replaced, so the marker can be turned
					// back into commas.
					if (list.HasCommas) {
						writer.Write(" data-iwpgrr=\"true\"");
					}
					writer.Write(" id=\"");
					writer.Write(id);
					writer.Write("\"");
					writer.Write(" style=\"display:none;\"");
					writer.Write(">");
					writer.Write(list.Values);
					writer.Write("</span>");
				}
			}
		}
		/// <summary>
		/// Writes hidden template images for the client to copy: a dropdown arrow when any lists
		/// were cached, and a picker image when a picker row was rendered. Changed and error images
		/// follow their show options, which are decided at run time in IncludeScript mode.
		/// </summary>
		void RenderImageTemplates(HtmlWriter writer)
		{
			// Any cached list, used or not, is enough to emit the arrow template.
			if (standardValues.Count > 0) {
				string id = string.Format("{0}_iwpgYZ", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				RenderImage(writer, ImageType.Dropdown, null, null);
				writer.Write("</span>");
			}
			if (hasPickers) {
				string id = string.Format("{0}_iwpgAV", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				RenderImage(writer, ImageType.Picker, null, null);
				writer.Write("</span>");
			}
			if (ShowChangedImages || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionStart(writer, "iwpgRF", true);
				}
				string id = string.Format("{0}_iwpgLM", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				RenderImage(writer, ImageType.Changed, null, null);
				writer.Write("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionEnd(writer);
				}
			}
			if (ShowErrorImages || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionStart(writer, "iwpgKQ", true);
				}
				string id = string.Format("{0}_iwpgPT", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				RenderImage(writer, ImageType.Error, null, null);
				writer.Write("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionEnd(writer);
				}
			}
		}
		/// <summary>
		/// Writes a hidden summary of the error count followed by ErrorDescription in ErrorColor.
		/// In Complete mode it appears only when some update failed. In IncludeScript mode,
		/// conditions test the error count and the description length from the settings.
		/// </summary>
		void RenderErrorSummary(HtmlWriter writer)
		{
			if (updateErrorCount > 0 || RenderMode == RenderMode.IncludeScript) {
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionStart(writer, "iwpgVD>0", true);
				}
				string id = string.Format("{0}_iwpgPN", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				writer.Write("<span");
				StyleBuilder style = new StyleBuilder();
				if (RenderMode == RenderMode.Complete) {
					style.AddColor("color", ErrorColor);
				} else if (RenderMode == RenderMode.IncludeScript) {
					string errorColor = GetScriptExpression("iwpgFP", false, true);
					style.Add("color", errorColor);
				}
				RenderStyle(writer, style);
				writer.Write(">");
				if (!string.IsNullOrEmpty(ErrorDescription) || RenderMode == RenderMode.IncludeScript) {
					if (RenderMode == RenderMode.IncludeScript) {
						RenderConditionStart(writer, "iwpgCI>0", false);
					}
					if (RenderMode == RenderMode.Complete) {
						writer.Write(updateErrorCount.ToString());
					} else if (RenderMode == RenderMode.IncludeScript) {
						RenderScriptExpression(writer, "iwpgHC", false, false);
					}
					writer.Write(" ");
					if (RenderMode == RenderMode.Complete) {
						string errorDescription = HtmlText.Encode(ErrorDescription);
						writer.Write(errorDescription);
					} else if (RenderMode == RenderMode.IncludeScript) {
						RenderScriptExpression(writer, "iwpgOU", true, true);
					}
					if (RenderMode == RenderMode.IncludeScript) {
						RenderConditionEnd(writer);
					}
				}
				writer.Write("</span>");
				writer.Write("</span>");
				if (RenderMode == RenderMode.IncludeScript) {
					RenderConditionEnd(writer);
				}
			}
		}
		/// <summary>
		/// Serializes every option the client script needs into one JSON object, using the short
		/// keys that RenderScriptStart and GetScriptExpression read back. It writes the object
		/// HTML-encoded in a hidden span with the id the script looks up. Colors use the same
		/// fallbacks as RenderGridStart, and flag trees are sent as run-length strings from
		/// GetCompressedFlags.
		/// </summary>
		void RenderSettings(HtmlWriter writer)
		{
			JsonObjectWriter settings = new JsonObjectWriter(0);
			string state = stateField.Value;
			// The state field value is included here, and in IncludeScript mode RenderContents
			// points the state field at this key.
			settings.Add("iwpgTL", state);
			string tabIndex = TabIndex.ToString();
			settings.Add("iwpgKT", tabIndex);
			string containerColor = ColorTranslator.ToHtml(ContainerColor);
			settings.Add("iwpgVB", containerColor);
			settings.Add("iwpgYQ", CustomClassPrefix);
			string errorColor = ColorTranslator.ToHtml(ErrorColor);
			settings.Add("iwpgFP", errorColor);
			settings.Add("iwpgPL", HelpLinkText);
			string allProperties = (UpdateMode == UpdateMode.AllProperties).ToString();
			settings.Add("iwpgCJ", allProperties.ToLower());
			string noUpdates = (UpdateMode == UpdateMode.None).ToString();
			settings.Add("iwpgSY", noUpdates.ToLower());
			string backColor = ColorTranslator.ToHtml(BackColor);
			if (string.IsNullOrEmpty(backColor)) {
				backColor = "white";
			}
			settings.Add("iwpgZV", backColor);
			bool hasWidth = !string.IsNullOrEmpty(Width);
			bool hasHeight = !string.IsNullOrEmpty(Height);
			// The client receives auto or visible per axis instead of Complete mode's single
			// overflow rule; with both sizes set, both axes are auto, which gives the same result.
			string overflowX = hasWidth ? "auto" : "visible";
			string overflowY = hasHeight ? "auto" : "visible";
			settings.Add("iwpgZE", overflowX);
			settings.Add("iwpgDB", overflowY);
			string categoryBackColor;
			string categoryForeColor;
			if (IsCategorized()) {
				categoryBackColor = ColorTranslator.ToHtml(CategoryBackColor);
				categoryForeColor = ColorTranslator.ToHtml(CategoryForeColor);
			} else {
				categoryForeColor = ColorTranslator.ToHtml(ForeColor);
				if (string.IsNullOrEmpty(categoryForeColor)) {
					categoryForeColor = "black";
				}
				categoryBackColor = ColorTranslator.ToHtml(BackColor);
				if (string.IsNullOrEmpty(categoryBackColor)) {
					categoryBackColor = "white";
				}
			}
			settings.Add("iwpgJC", categoryBackColor);
			settings.Add("iwpgXI", categoryForeColor);
			settings.Add("iwpgZY", LoadingText);
			string hides = GetCompressedFlags(CompressedType.Hides);
			settings.Add("iwpgJT", hides);
			string expands = GetCompressedFlags(CompressedType.Expands);
			settings.Add("iwpgIW", expands);
			// Negative row counts become "0", which the script treats as no help pane.
			string helpRowCount = HelpRowCount < 0 ? "0" : HelpRowCount.ToString();
			settings.Add("iwpgGI", helpRowCount);
			settings.Add("iwpgKF", CategoryDescription);
			string hasErrors = GetCompressedFlags(CompressedType.HasErrors);
			settings.Add("iwpgBU", hasErrors);
			string errors = GetCompressedFlags(CompressedType.Errors);
			settings.Add("iwpgPO", errors);
			string updates = GetCompressedFlags(CompressedType.Updates);
			settings.Add("iwpgEU", updates);
			string dropdownBackColor = ColorTranslator.ToHtml(DropdownBackColor);
			settings.AddBool("iwpgKQ", ShowErrorImages);
			settings.Add("iwpgXW", dropdownBackColor);
			string dropdownForeColor = ColorTranslator.ToHtml(DropdownForeColor);
			settings.Add("iwpgIG", dropdownForeColor);
			settings.AddBool("iwpgRF", ShowChangedImages);
			settings.AddInt("iwpgVD", updateErrorCount);
			settings.Add("iwpgOU", ErrorDescription);
			string separatorColor = ColorTranslator.ToHtml(SeparatorColor);
			settings.Add("iwpgAB", separatorColor);
			string helpBackColor = ColorTranslator.ToHtml(HelpBackColor);
			settings.Add("iwpgZH", helpBackColor);
			string helpForeColor = ColorTranslator.ToHtml(HelpForeColor);
			settings.Add("iwpgOA", helpForeColor);
			string json = settings.Render();
			string id = string.Format("{0}_iwpgHZ", ClientID);
			writer.Write("<span id=\"");
			writer.Write(id);
			writer.Write("\"");
			writer.Write(" style=\"display:none;\"");
			writer.Write(">");
			string encoded = HtmlText.Encode(json);
			writer.Write(encoded);
			writer.Write("</span>");
		}
		/// <summary>
		/// Writes current values as JSON with categories flattened away, so keys are property
		/// names. The span is written only when the JSON is longer than two characters, which an
		/// empty object is not.
		/// </summary>
		void RenderValues(HtmlWriter writer)
		{
			JsonObjectWriter values = new JsonObjectWriter(0);
			string json;
			if (propertyEntries != null) {
				bool categorized = IsCategorized();
				PropertyEntryCollection entries = GetPropertyEntries(categorized);
				WriteValues(values, entries);
			}
			json = values.Render();
			if (json.Length > 2) {
				string id = string.Format("{0}_iwpgHT", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				string encoded = HtmlText.Encode(json);
				writer.Write(encoded);
				writer.Write("</span>");
			}
		}
		/// <summary>
		/// Writes the expand state only when it is longer than two characters, so an empty value
		/// writes nothing.
		/// </summary>
		void RenderExpandState(HtmlWriter writer)
		{
			string state = expandField.Value;
			if (state.Length > 2) {
				string id = string.Format("{0}_iwpgLZ", ClientID);
				writer.Write("<span id=\"");
				writer.Write(id);
				writer.Write("\"");
				writer.Write(" style=\"display:none;\"");
				writer.Write(">");
				string encoded = HtmlText.Encode(state);
				writer.Write(encoded);
				writer.Write("</span>");
			}
		}
		/// <summary>
		/// Writes the control's style properties as HTML-encoded JSON in a hidden span. Complete
		/// mode writes it inside the grid, and ObjectValues mode writes it at the start.
		/// </summary>
		void RenderControlProperties(HtmlWriter writer)
		{
			string id = string.Format("{0}_iwpgTE", ClientID);
			writer.Write("<span id=\"");
			writer.Write(id);
			writer.Write("\"");
			writer.Write(" style=\"display:none;\"");
			writer.Write(">");
			JsonObjectWriter properties = new JsonObjectWriter(0);
			WriteControlProperties(properties);
			string json = properties.Render();
			json = HtmlText.Encode(json);
			writer.Write(json);
			writer.Write("</span>");
		}
		/// <summary>
		/// Closes what RenderBeginControl opened. Complete and IncludeScript close both wrapper
		/// divs and call iwpgXY with ClientID, while ObjectValues references a script at the
		/// relative path ID_Script. Complete and ObjectValues end with a closing marker comment,
		/// and IncludeScript closes the script function.
		/// </summary>
		void RenderEndControl(HtmlWriter writer)
		{
			bool designTime = IsDesignTime();
			if (RenderMode == RenderMode.IncludeScript && !designTime)
			{
				// Escaping is turned on so the closing markup is written inside the script string.
				writer.SetScriptEscape(true);
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript || designTime) {
				writer.Write("</div>");
				writer.Write("</div>");
				writer.Write("<script type=\"text/javascript\">");
				writer.Write("iwpgXY(\"");
				writer.Write(ClientID);
				writer.Write("\");");
				writer.Write("</script>");
			} else if (RenderMode == RenderMode.ObjectValues) {
				string scriptName = string.Format("{0}_Script", ID);
				writer.Write("<script src=\"./");
				writer.Write(scriptName);
				writer.Write("\" type=\"text/javascript\">");
				writer.Write("</script>");
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues || designTime) {
				writer.Write("\r\n");
				writer.Write("<!-- End WebPropertyGrid -->");
				writer.Write("\r\n");
			} else if (RenderMode == RenderMode.IncludeScript) {
				RenderScriptEnd(writer);
			}
		}
		/// <summary>
		/// Inserts a notice entry backed by a placeholder descriptor, with its name and text picked
		/// by LicenseState.Mode. When categorized, it is wrapped in a category named after this
		/// control's type name, so it sits at the same level as the other categories.
		/// </summary>
		void AddLicenseNotice(PropertyEntryCollection entries, TypeDescriptorProvider provider)
		{
			string name;
			string message;
			if (LicenseState.Mode == 0) {
				name = LicenseState.Decode("Fwbmvbujpo");
				message = LicenseState.Decode("Nvtu!opu!cf!vtfe!jo!qspevdujpo/");
			} else {
				name = LicenseState.Decode("Op!Mjdfotf");
				message = LicenseState.Decode("Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm/");
			}
			PropertyDescriptorCollection descriptors = provider.GetProperties(placeholder);
			PropertyEntry entry = new PropertyEntry(descriptors["OxB52"], typeof(object), name, name);
			entry.Value = message;
			if (IsCategorized()) {
				Type type = GetType();
				PropertyEntry notice = entry;
				entry = new PropertyEntry(descriptors["OxED8"], typeof(object), type.Name, type.Name);
				entry.Children = new PropertyEntryCollection();
				entry.Children.Add(notice);
			}
			entries.Insert(entry);
		}
		/// <summary>
		/// Builds the tree for selectedObject. When categorized, each category from
		/// CreateCategoryEntries gets that category's properties, and categories left empty are
		/// dropped. visited and propertyCount are shared across categories, so MaxPropertyCount
		/// limits the whole grid rather than each category. The uncategorized result is never null.
		/// </summary>
		PropertyEntryCollection CreateEntries(TypeDescriptorProvider provider)
		{
			PropertyEntryCollection result;
			Dictionary<object, bool> visited = new Dictionary<object, bool>();
			int propertyCount = 0;
			PropertyDescriptorCollection descriptors = provider.GetProperties(selectedObject);
			if (IsCategorized()) {
				result = new PropertyEntryCollection();
				foreach (PropertyEntry category in CreateCategoryEntries(provider, descriptors)) {
					category.Children = CreatePropertyEntries(selectedObject, visited, ref propertyCount, 0, provider, descriptors, category.PropertyName);
					if (category.Children != null) {
						result.Add(category);
					}
				}
			} else {
				result = CreatePropertyEntries(selectedObject, visited, ref propertyCount, 0, provider, descriptors, null);
				if (result == null) {
					result = new PropertyEntryCollection();
				}
			}
			return result;
		}
		/// <summary>
		/// The notice is added when LicenseState.Mode is zero or productInfo reports no license;
		/// otherwise the tree is built alone.
		/// </summary>
		PropertyEntryCollection BuildEntries(TypeDescriptorProvider provider)
		{
			PropertyEntryCollection result;
			if (LicenseState.Mode == 0) {
				result = CreateEntries(provider);
				AddLicenseNotice(result, provider);
			} else if (!productInfo.IsLicensed()) {
				result = CreateEntries(provider);
				AddLicenseNotice(result, provider);
			} else {
				result = CreateEntries(provider);
			}
			return result;
		}
		/// <summary>
		/// For categorized trees, returns one collection of every category's children, so updates,
		/// values and JSON are matched by property name without the category level. Otherwise it
		/// returns the tree as is.
		/// </summary>
		PropertyEntryCollection GetPropertyEntries(bool categorized)
		{
			PropertyEntryCollection result;
			if (categorized) {
				result = new PropertyEntryCollection();
				foreach (PropertyEntry category in propertyEntries) {
					PropertyEntryCollection children = category.Children;
					result.Add(children);
				}
			} else {
				result = propertyEntries;
			}
			return result;
		}
		/// <summary>
		/// For KeyValueConverter properties, replaces the stored key with its display text from the
		/// cached list, which holds items as [key]text. With value 2 and list [1]Red,[2]Blue, the
		/// token [2] is found and the text up to the next comma gives Blue, so Value becomes Blue
		/// and KeyValue becomes 2. If the token is missing, KeyValue becomes empty and Value stays
		/// unchanged. Properties without a cached list are left untouched.
		/// </summary>
		void ResolveKeyValue(PropertyEntry propertyEntry)
		{
			PropertyDescriptor descriptor = propertyEntry.Descriptor;
			TypeConverter converter = descriptor.Converter;
			if (converter is KeyValueConverter) {
				Type listType = ValueHelper.GetListType(descriptor.PropertyType, converter);
				StandardValueList list;
				if (standardValues.TryGetValue(listType, out list)) {
					string key = "";
					string value = propertyEntry.Value;
					if (value != null) {
						string values = list.Values;
						string token = string.Format("[{0}]", value);
						int start = values.IndexOf(token);
						if (start != -1) {
							start += token.Length;
							int end = values.IndexOf(',', start);
							if (end == -1) {
								end = values.Length;
							}
							key = value;
							value = values.Substring(start, end - start);
							if (list.HasCommas) {
								value = value.Replace("{comma}", ",");
							}
							propertyEntry.Value = value;
						}
					}
					// Color and image converters also flag the entry, so RenderRows draws a swatch
					// or an image.
					if (converter is ColorValueConverter) {
						propertyEntry.IsColorValue = true;
					} else if (converter is ImageValueConverter) {
						propertyEntry.IsImageValue = true;
					}
					propertyEntry.KeyValue = key;
				}
			}
		}
		/// <summary>
		/// Applies posted edits recursively. A nested dictionary follows the property into its
		/// current value and child entries, and a string is converted with the invariant converter
		/// and set on the component. Each applied string is replaced in the dictionary by an
		/// UpdateResult or UpdateError, which ApplyUpdateResults reads later. Unknown names,
		/// read-only entries and other value types are skipped.
		/// </summary>
		void ApplyUpdates(object component, PropertyEntryCollection entries, Dictionary<string, object> updates)
		{
			if (component != null) {
				// Iterates a copy of the keys because values are replaced in the dictionary inside
				// the loop, which would otherwise invalidate the enumeration.
				foreach (string name in new List<string>(updates.Keys)) {
					object update = updates[name];
					PropertyEntry entry = entries.Find(name);
					if (entry != null) {
						PropertyDescriptor descriptor = entry.Descriptor;
						if (update is Dictionary<string, object>) {
							// A null child value is passed on, and the recursion ignores it.
							object value = descriptor.GetValue(component);
							PropertyEntryCollection children = entry.Children;
							Dictionary<string, object> childUpdates = (Dictionary<string, object>)update;
							ApplyUpdates(value, children, childUpdates);
						} else if (update is string && !entry.IsReadOnly) {
							Exception error = null;
							TypeConverter converter = descriptor.Converter;
							try {
								object value = converter.ConvertFromInvariantString((string)update);
								descriptor.SetValue(component, value);
							} catch (Exception exception) {
								error = exception;
							}
							// The handler runs only on failure.
							if (OverrideUpdateError != null && error != null) {
								UpdateErrorEventArgs args = new UpdateErrorEventArgs(entry.ObjectType, name, error);
								OverrideUpdateError.Invoke(this, args);
								error = args.Exception;
							}
							if (error == null) {
								UpdateResult result = new UpdateResult((string)update);
								updates[name] = result;
								updateSuccessCount++;
							} else {
								UpdateError updateError = new UpdateError((string)update, error.Message);
								updates[name] = updateError;
								updateErrorCount++;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Fills the display text of entries still holding an empty value from the component's
		/// current values, recursing into children first. Complete and ObjectValues use the
		/// converter's invariant string, while IncludeScript uses the default-value text. Null
		/// property values leave the entry unchanged and skip its children.
		/// </summary>
		void LoadValues(object component, PropertyEntryCollection entries)
		{
			foreach (PropertyEntry entry in entries) {
				// Entries given text earlier, such as the notice, keep it.
				if (entry.Value == "") {
					PropertyDescriptor descriptor = entry.Descriptor;
					object value = descriptor.GetValue(component);
					if (value != null) {
						PropertyEntryCollection children = entry.Children;
						if (children != null) {
							LoadValues(value, children);
						}
						if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.ObjectValues) {
							TypeConverter converter = descriptor.Converter;
							entry.Value = converter.ConvertToInvariantString(value);
						} else if (RenderMode == RenderMode.IncludeScript) {
							entry.Value = GetValueText(entry);
						}
						ResolveKeyValue(entry);
					}
				}
			}
		}
		/// <summary>
		/// Copies outcomes from ApplyUpdates onto the freshly loaded entries. A failure restores
		/// the posted text, stores the error message as the description and marks HasError; a
		/// success stores the text and marks HasChanged. This is only called when at least one
		/// update failed.
		/// </summary>
		void ApplyUpdateResults(PropertyEntryCollection entries, Dictionary<string, object> results)
		{
			foreach (string name in results.Keys) {
				object result = results[name];
				PropertyEntry entry = entries.Find(name);
				if (entry != null) {
					if (result is Dictionary<string, object>) {
						PropertyEntryCollection children = entry.Children;
						Dictionary<string, object> childResults = (Dictionary<string, object>)result;
						ApplyUpdateResults(children, childResults);
					} else if (result is UpdateError) {
						UpdateError error = (UpdateError)result;
						entry.Description = error.Message;
						entry.Value = error.Value;
						entry.HasError = true;
					} else if (result is UpdateResult) {
						UpdateResult update = (UpdateResult)result;
						entry.Value = update.Value;
						entry.HasChanged = true;
					}
				}
			}
		}
		/// <summary>
		/// Sets HasChildErrors on every entry with a failing descendant, checking children first.
		/// Returns true when any entry in the collection or below it has an error; an entry's own
		/// error does not set its HasChildErrors.
		/// </summary>
		bool MarkErrors(PropertyEntryCollection entries)
		{
			bool result = false;
			foreach (PropertyEntry entry in entries) {
				if (entry.Children != null && MarkErrors(entry.Children)) {
					entry.HasChildErrors = true;
					result = true;
				}
				if (entry.HasError) {
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// Escapes characters for a JSON string: quote, backslash, slash and the short control
		/// escapes. Other characters, including other control characters, are copied as they are.
		/// </summary>
		string EscapeJson(string text)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder("");
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				switch (c) {
					case '"':
						result.Append("\\\"");
						continue;
					case '\\':
						result.Append("\\\\");
						continue;
					case '/':
						result.Append("\\/");
						continue;
					case '\b':
						result.Append("\\b");
						continue;
					case '\f':
						result.Append("\\f");
						continue;
					case '\n':
						result.Append("\\n");
						continue;
					case '\r':
						result.Append("\\r");
						continue;
					case '\t':
						result.Append("\\t");
						continue;
				}
				result.Append(c);
			}
			return result.ToString();
		}
		/// <summary>
		/// Builds expand state JSON from ExpandCategories: always a WebPropertyGrid entry plus one
		/// entry per listed name. For example, Appearance,Behavior gives
		/// {"WebPropertyGrid":{"Expand":"Yes"},"Appearance":{"Expand":"Yes"},"Behavior":{"Expand":"Yes"}}.
		/// Names are not trimmed, empty names are kept, and an empty setting gives an empty string.
		/// </summary>
		string GetExpandState()
		{
			string result = "";
			if (!string.IsNullOrEmpty(expandCategories)) {
				System.Text.StringBuilder state = new System.Text.StringBuilder("{\"WebPropertyGrid\":{\"Expand\":\"Yes\"}");
				string[] categories = expandCategories.Split(',', StringSplitOptions.None);
				for (int i = 0; i < categories.Length; i++) {
					state.Append(",\"");
					string category = EscapeJson(categories[i]);
					state.Append(category);
					state.Append("\":{\"Expand\":\"Yes\"}");
				}
				state.Append("}");
				result = state.ToString();
			}
			return result;
		}
		/// <summary>
		/// Walks the expand state. Each nested object is matched to an entry by name and applied to
		/// that entry's children with the entry as parent, and an Expand value of Yes marks the
		/// parent expanded. At the top level, where there is no parent, it clears the expand field
		/// instead. Names with no matching entry are ignored.
		/// </summary>
		void ApplyExpandState(PropertyEntry parent, PropertyEntryCollection entries, Dictionary<string, object> state)
		{
			if (entries != null) {
				foreach (string name in state.Keys) {
					object value = state[name];
					PropertyEntry entry = entries.Find(name);
					if (value is Dictionary<string, object>) {
						if (entry != null) {
							PropertyEntryCollection children = entry.Children;
							Dictionary<string, object> childState = (Dictionary<string, object>)value;
							ApplyExpandState(entry, children, childState);
						}
					} else if (value is string && name == "Expand" && (string)value == "Yes") {
						if (parent != null) {
							parent.IsExpanded = true;
						} else {
							expandField.Value = "";
						}
					}
				}
			}
		}
		void ApplyExpandState()
		{
			Dictionary<string, object> state = JsonParser.Parse(expandField.Value);
			ApplyExpandState(null, propertyEntries, state);
		}
		/// <summary>
		/// Field names are derived from ClientID once, so they depend on the ID given to the
		/// constructor.
		/// </summary>
		void CreateHiddenFields()
		{
			string name = string.Format("{0}_iwpgZP", ClientID);
			updatesField = new HiddenField(name);
			name = string.Format("{0}_iwpgTB", ClientID);
			expandField = new HiddenField(name);
			name = string.Format("{0}_iwpgAF", ClientID);
			stateField = new HiddenField(name);
		}
		/// <summary>
		/// Runs on each SelectedObject assignment, loading the hidden fields when a form is
		/// present. With no posted state, it loads current values and builds expand state from
		/// ExpandCategories. With posted state, it applies updates, rebuilds the tree if the sort
		/// or limits changed, reloads values, copies error results back and clears the updates
		/// field. Expand state is applied last, after values.
		/// </summary>
		void ProcessSelectedObject()
		{
			IFormCollection form = FormCollection;
			if (form != null) {
				updateOccurred = true;
				updatesField.Load(form);
				expandField.Load(form);
				stateField.Load(form);
			}
			if (selectedObject != null) {
				TypeDescriptorProvider provider = new TypeDescriptorProvider();
				propertyEntries = BuildEntries(provider);
				bool categorized = IsCategorized();
				PropertyEntryCollection entries = GetPropertyEntries(categorized);
				if (string.IsNullOrEmpty(stateField.Value)) {
					LoadValues(selectedObject, entries);
					expandField.Value = GetExpandState();
				} else {
					// The settings are captured before the updates run so that any change the
					// updates make to them can be detected.
					int maxCount = maxPropertyCount;
					int maxDepth = maxPropertyDepth;
					Dictionary<string, object> updates = JsonParser.Parse(updatesField.Value);
					ApplyUpdates(selectedObject, entries, updates);
					bool categorizedAfter = IsCategorized();
					int maxCountAfter = maxPropertyCount;
					int maxDepthAfter = maxPropertyDepth;
					if (categorized != categorizedAfter || maxCount != maxCountAfter || maxDepth != maxDepthAfter) {
						propertyEntries = BuildEntries(provider);
						entries = GetPropertyEntries(categorizedAfter);
					}
					// Values are reloaded after the updates, so the entries show what the object
					// holds now.
					LoadValues(selectedObject, entries);
					if (updateErrorCount > 0) {
						ApplyUpdateResults(entries, updates);
						MarkErrors(propertyEntries);
					}
					// Cleared so the applied edits are not posted and applied again.
					updatesField.Value = "";
				}
				ApplyExpandState();
			}
		}
		/// <summary>
		/// Writes the grid body for Complete and IncludeScript modes: the hidden fields, the grid
		/// frame, rows, dropdown lists, image templates and error summary. The rows are written
		/// before the parts that depend on their flags, and ObjectValues writes nothing here.
		/// </summary>
		void RenderContents(HtmlWriter writer)
		{
			if (RenderMode == RenderMode.IncludeScript)
			{
				writer.SetScriptEscape(true);
				// In IncludeScript mode the expand field is emptied and the state field gets a
				// settings expression instead of its value, so the script supplies it at run time.
				expandField.Value = "";
				stateField.Value = GetScriptExpression("iwpgTL", false, true);
				stateField.IsScriptValue = true;
			}
			if (RenderMode == RenderMode.Complete || RenderMode == RenderMode.IncludeScript) {
				if (selectedObject != null) {
					// An empty tree writes a plain message instead of the grid.
					if (propertyEntries != null && propertyEntries.Count > 0) {
						updatesField.Render(writer);
						expandField.Render(writer);
						stateField.Render(writer);
						RenderGridStart(writer);
						int rowIndex = 0;
						RenderRows(writer, ref rowIndex, 0, null, propertyEntries);
						RenderGridEnd(writer);
						RenderDropdowns(writer);
						RenderImageTemplates(writer);
						RenderErrorSummary(writer);
						if (RenderMode == RenderMode.Complete) {
							RenderControlProperties(writer);
						}
					} else {
						writer.Write("No properties detected.");
					}
				} else {
					writer.Write("SelectedObject is null.");
				}
			}
		}
	}
}
