/*
 * Collects the settings for one WebPropertyGrid in a fluent chain and then renders it. Each
 * constructor creates the grid at once, so every chained call writes straight onto that one
 * instance and returns the same builder. Nothing is buffered or replayed. String overloads convert
 * their text on the way in: colours through ColorTranslator.FromHtml and enum names through
 * Enum.Parse, so bad text throws at the call that receives it, before any rendering. Font settings
 * go through FontBuilder, which edits the grid's FontInfo object in place. The update counters and
 * the two Render methods only read from or delegate to the grid.
 */
namespace Norsarex.WebPropertyGrid.Core
{
   using Microsoft.AspNetCore.Http;
   using Microsoft.AspNetCore.Html;

   using System;
   using System.Drawing;

   /// <summary>
   /// 	<para>Provides fluent methods for configuring and rendering a WebPropertyGrid control.</para>
   /// </summary>
   public class WebPropertyGridBuilder
   {
      /// <summary>
      /// Set once by the constructor and never replaced, so every setter and Render call acts on
      /// the same grid.
      /// </summary>
      private WebPropertyGrid _component;

      /// <summary>
      /// Chains to the two-argument constructor with a null form, so the grid is created without a
      /// form collection.
      /// </summary>
      public WebPropertyGridBuilder(string id) : this(id, (IFormCollection)null)
      {
      }

      /// <summary>
      /// The grid is created here and given the form; the builder keeps no reference of its own to
      /// the form.
      /// </summary>
      public WebPropertyGridBuilder(string id, IFormCollection form)
      {
         this._component = new WebPropertyGrid(id, form);
      }

      public virtual WebPropertyGridBuilder UserData(string value)
      {
         this._component.UserData = value;
         return this;
      }

      public virtual WebPropertyGridBuilder SelectedObject(object value)
      {
         this._component.SelectedObject = value;
         return this;
      }

      /// <summary>
      /// No range check happens here; zero or negative counts reach the grid unchanged.
      /// </summary>
      public virtual WebPropertyGridBuilder MaxPropertyCount(int value)
      {
         this._component.MaxPropertyCount = value;
         return this;
      }

      /// <summary>
      /// Like MaxPropertyCount, this is passed through without checking.
      /// </summary>
      public virtual WebPropertyGridBuilder MaxPropertyDepth(int value)
      {
         this._component.MaxPropertyDepth = value;
         return this;
      }

      public virtual WebPropertyGridBuilder PropertySort(PropertySort value)
      {
         this._component.PropertySort = value;
         return this;
      }

      /// <summary>
      /// Enum.Parse matches member names case-sensitively and also accepts numeric text, so "1" is
      /// stored even if no member has that value. An unknown name throws ArgumentException, and
      /// null throws ArgumentNullException.
      /// </summary>
      public virtual WebPropertyGridBuilder PropertySort(string value)
      {
         this._component.PropertySort = (PropertySort)Enum.Parse(typeof(PropertySort), value);
         return this;
      }

      public virtual WebPropertyGridBuilder HelpRowCount(int value)
      {
         this._component.HelpRowCount = value;
         return this;
      }

      public virtual WebPropertyGridBuilder CategoryDescription(string value)
      {
         this._component.CategoryDescription = value;
         return this;
      }

      /// <summary>
      /// ColorTranslator.FromHtml accepts hex text such as "#FF0000" and colour names such as
      /// "Red". An empty string gives Color.Empty, the same value MvcControl's colour fields start
      /// with to mean not set. Text it cannot parse throws.
      /// </summary>
      public virtual WebPropertyGridBuilder ContainerColor(string value)
      {
         this._component.ContainerColor = ColorTranslator.FromHtml(value);
         return this;
      }

      /// <summary>
      /// Same conversion and the same errors as ContainerColor; this holds for every string colour
      /// setter in this class.
      /// </summary>
      public virtual WebPropertyGridBuilder CategoryBackColor(string value)
      {
         this._component.CategoryBackColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder CategoryForeColor(string value)
      {
         this._component.CategoryForeColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder SeparatorColor(string value)
      {
         this._component.SeparatorColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder HelpBackColor(string value)
      {
         this._component.HelpBackColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder HelpForeColor(string value)
      {
         this._component.HelpForeColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder ErrorColor(string value)
      {
         this._component.ErrorColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder ErrorDescription(string value)
      {
         this._component.ErrorDescription = value;
         return this;
      }

      public virtual WebPropertyGridBuilder CollapsedImageUrl(string value)
      {
         this._component.CollapsedImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ExpandedImageUrl(string value)
      {
         this._component.ExpandedImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder DropdownImageUrl(string value)
      {
         this._component.DropdownImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder PickerImageUrl(string value)
      {
         this._component.PickerImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ChangedImageUrl(string value)
      {
         this._component.ChangedImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ErrorImageUrl(string value)
      {
         this._component.ErrorImageUrl = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ShowChangedImages(bool value)
      {
         this._component.ShowChangedImages = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ShowErrorImages(bool value)
      {
         this._component.ShowErrorImages = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ReadOnlyColor(string value)
      {
         this._component.ReadOnlyColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder DropdownBackColor(string value)
      {
         this._component.DropdownBackColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder DropdownForeColor(string value)
      {
         this._component.DropdownForeColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder ShowSystemColors(bool value)
      {
         this._component.ShowSystemColors = value;
         return this;
      }

      public virtual WebPropertyGridBuilder RenderMode(RenderMode value)
      {
         this._component.RenderMode = value;
         return this;
      }

      /// <summary>
      /// Same parsing rules as PropertySort(string): exact member names or numeric text, otherwise
      /// an exception.
      /// </summary>
      public virtual WebPropertyGridBuilder RenderMode(string value)
      {
         this._component.RenderMode = (RenderMode)Enum.Parse(typeof(RenderMode), value);
         return this;
      }

      public virtual WebPropertyGridBuilder UpdateMode(UpdateMode value)
      {
         this._component.UpdateMode = value;
         return this;
      }

      /// <summary>
      /// Same parsing rules, applied at this call rather than at render time.
      /// </summary>
      public virtual WebPropertyGridBuilder UpdateMode(string value)
      {
         this._component.UpdateMode = (UpdateMode)Enum.Parse(typeof(UpdateMode), value);
         return this;
      }

      public virtual WebPropertyGridBuilder ExpandCategories(string value)
      {
         this._component.ExpandCategories = value;
         return this;
      }

      public virtual WebPropertyGridBuilder LoadingText(string value)
      {
         this._component.LoadingText = value;
         return this;
      }

      public virtual WebPropertyGridBuilder CustomClassPrefix(string value)
      {
         this._component.CustomClassPrefix = value;
         return this;
      }

      public virtual WebPropertyGridBuilder HelpLinkText(string value)
      {
         this._component.HelpLinkText = value;
         return this;
      }

      public virtual WebPropertyGridBuilder AccessKey(string value)
      {
         this._component.AccessKey = value;
         return this;
      }

      public virtual WebPropertyGridBuilder BackColor(string value)
      {
         this._component.BackColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder BorderColor(string value)
      {
         this._component.BorderColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder BorderStyle(MvcBorderStyle value)
      {
         this._component.BorderStyle = value;
         return this;
      }

      /// <summary>
      /// Same parsing rules as the other enum overloads. For example, "NotSet" parses to
      /// MvcBorderStyle.NotSet, which MvcControl's BorderStyle attribute names as its default.
      /// </summary>
      public virtual WebPropertyGridBuilder BorderStyle(string value)
      {
         this._component.BorderStyle = (MvcBorderStyle)Enum.Parse(typeof(MvcBorderStyle), value);
         return this;
      }

      /// <summary>
      /// BorderWidth, Height and Width are passed through as raw text with no unit added, unlike
      /// StyleBuilder.AddPixels, which appends "px". The caller must include any unit, as in "1px".
      /// </summary>
      public virtual WebPropertyGridBuilder BorderWidth(string value)
      {
         this._component.BorderWidth = value;
         return this;
      }

      public virtual WebPropertyGridBuilder Enabled(bool value)
      {
         this._component.Enabled = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ForeColor(string value)
      {
         this._component.ForeColor = ColorTranslator.FromHtml(value);
         return this;
      }

      public virtual WebPropertyGridBuilder Height(string value)
      {
         this._component.Height = value;
         return this;
      }

      /// <summary>
      /// TabIndex takes a short, so values above 32767 cannot be passed.
      /// </summary>
      public virtual WebPropertyGridBuilder TabIndex(short value)
      {
         this._component.TabIndex = value;
         return this;
      }

      public virtual WebPropertyGridBuilder ToolTip(string value)
      {
         this._component.ToolTip = value;
         return this;
      }

      public virtual WebPropertyGridBuilder Width(string value)
      {
         this._component.Width = value;
         return this;
      }

      /// <summary>
      /// Uses += so each call adds another subscriber; passing the same handler twice subscribes it
      /// twice.
      /// </summary>
      public virtual WebPropertyGridBuilder OverridePropertyAttributes(OverridePropertyAttributesEventHandler value)
      {
         this._component.OverridePropertyAttributes += value;
         return this;
      }

      /// <summary>
      /// Same += behaviour as OverridePropertyAttributes.
      /// </summary>
      public virtual WebPropertyGridBuilder OverrideUpdateError(OverrideUpdateErrorEventHandler value)
      {
         this._component.OverrideUpdateError += value;
         return this;
      }

      /// <summary>
      /// The callback receives a FontBuilder wrapping the grid's own FontInfo, so its calls change
      /// the grid's font directly. The FontBuilder made here is not kept after the callback
      /// returns.
      /// </summary>
      public virtual WebPropertyGridBuilder Font(Action<FontBuilder> font)
      {
         FontBuilder builder = new FontBuilder(this._component.Font);
         font(builder);
         return this;
      }

      /// <summary>
      /// This and the two counters below pass through the grid's values on each access; the builder
      /// keeps no counters of its own.
      /// </summary>
      public virtual bool UpdateOccurred
      {
         get
         {
            return this._component.UpdateOccurred;
         }
      }

      public virtual int UpdateSuccessCount
      {
         get
         {
            return this._component.UpdateSuccessCount;
         }
      }

      public virtual int UpdateErrorCount
      {
         get
         {
            return this._component.UpdateErrorCount;
         }
      }

      /// <summary>
      /// Both render methods delegate to the grid, so call them after the chained settings, once
      /// those settings are in place on the grid.
      /// </summary>
      public virtual HtmlString RenderAbout()
      {
         return this._component.RenderAbout();
      }

      public virtual HtmlString RenderControl()
      {
         return this._component.RenderControl();
      }
   }

   /// <summary>
   /// 	<para>Provides methods for dealing with fonts, including the assignment of font families and font height.</para>
   /// </summary>
   /// <remarks>
   /// <para>This class allows you to specify a font name and font size. Multiple fonts can be specified as a fallback mechanism such as Arial, Helvetica, sans-serif.</para>
   /// </remarks>
   public class FontBuilder
   {
      /// <summary>
      /// The FontInfo reference is shared with the grid, so writes land on that object and not on a
      /// copy.
      /// </summary>
      private FontInfo _font;

      /// <summary>
      /// Internal, so only code in this assembly can create a FontBuilder, as
      /// WebPropertyGridBuilder.Font does.
      /// </summary>
      internal FontBuilder(FontInfo font)
      {
         this._font = font;
      }

      public virtual FontBuilder Bold(bool value)
      {
         _font.Bold = value;
         return this;
      }

      public virtual FontBuilder Italic(bool value)
      {
         _font.Italic = value;
         return this;
      }

      /// <summary>
      /// Stores the array reference itself, so later changes to the caller's array show through.
      /// </summary>
      public virtual FontBuilder Names(string[] value)
      {
         _font.Names = value;
         return this;
      }

      /// <summary>
      /// Splits on commas without trimming, so "Arial, Helvetica, sans-serif" becomes "Arial", "
      /// Helvetica" and " sans-serif" with their leading spaces kept. An empty string gives one
      /// empty name, and null throws NullReferenceException.
      /// </summary>
      public virtual FontBuilder Names(string value)
      {
         _font.Names = value.Split(new[] { ',' });
         return this;
      }

      public virtual FontBuilder Overline(bool value)
      {
         _font.Overline = value;
         return this;
      }

      /// <summary>
      /// Stored as text with no parsing or unit check, for example "10pt" or "small".
      /// </summary>
      public virtual FontBuilder Size(string value)
      {
         _font.Size = value;
         return this;
      }

      public virtual FontBuilder Strikeout(bool value)
      {
         _font.Strikeout = value;
         return this;
      }

      public virtual FontBuilder Underline(bool value)
      {
         _font.Underline = value;
         return this;
      }
   }
}
