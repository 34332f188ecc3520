using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Norsarex.WebPropertyGrid.Core;
using Xunit;

namespace Core.Tests
{
   /// <summary>
   /// Nested object behind the Dimensions row. Width has a description and Depth has none.
   /// </summary>
   public class Dimensions
   {
      [Description("Width in pixels.")]
      public int Width { get; set; } = 10;
      public int Depth { get; set; } = 20;
   }

   /// <summary>
   /// Each entry is written [key]text. The key is stored in the property and the text is shown; the
   /// comma in the second entry tests escaping.
   /// </summary>
   public class FruitConverter : KeyValueConverter
   {
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         return new StandardValuesCollection(new[] { "[a]Apple", "[b]Banana, ripe" });
      }
   }

   /// <summary>
   /// Keys are colour values, which the row shows as a swatch.
   /// </summary>
   public class ShadeConverter : ColorValueConverter
   {
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         return new StandardValuesCollection(new[] { "[]None", "[#ff0000]Red" });
      }
   }

   /// <summary>
   /// Keys are image URLs, which the row shows beside the text.
   /// </summary>
   public class PictureConverter : ImageValueConverter
   {
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         return new StandardValuesCollection(new[] { "[/a.png]Sun", "[/b.png]Rain" });
      }
   }

   public enum Size { Small, Large }

   /// <summary>
   /// Covers every row kind the tests check: text, number, boolean, enum, three [key]text lists,
   /// Color, a getter-only property and an expandable child object.
   /// </summary>
   public class Widget
   {
      [Category("Main"), Description("The widget's name."), HelpLink("http://help/name")]
      public string Name { get; set; } = "Bob";
      [Category("Main")]
      public int Count { get; set; } = 5;
      [Category("Main")]
      public bool Enabled { get; set; }
      [Category("Lists")]
      public Size Size { get; set; }
      [Category("Lists"), TypeConverter(typeof(FruitConverter))]
      public string Fruit { get; set; } = "b";
      [Category("Lists"), TypeConverter(typeof(ShadeConverter))]
      public string Shade { get; set; } = "#ff0000";
      [Category("Lists"), TypeConverter(typeof(PictureConverter))]
      public string Picture { get; set; } = "/b.png";
      [Category("Lists")]
      public Color Color { get; set; } = Color.Blue;
      [Category("Main")]
      public string Serial { get { return "S-1"; } }
      [Category("Main"), TypeConverter(typeof(ExpandableObjectConverter))]
      public Dimensions Dimensions { get; } = new Dimensions();
   }

   /// <summary>
   /// Has no properties, to show what the grid renders for an empty object.
   /// </summary>
   public class Empty
   {
   }

   public class GridTests
   {
      /// <summary>
      /// Captures each name cell's text after any empty indent divs; matches come back in row
      /// order.
      /// </summary>
      private static readonly Regex NameCell = new Regex("<td class=\"cwpgName[^\"]*\"[^>]*>(?:<div[^>]*></div>)*([^<]*)</td>");

      private static string[] RowNames(string html)
      {
         return NameCell.Matches(html).Select(m => m.Groups[1].Value).ToArray();
      }

      /// <summary>
      /// Returns the whole row whose name cell is exactly name, and fails the test if there is
      /// none. The lazy .*? stops at that row's own &lt;/tr&gt;.
      /// </summary>
      private static string Row(string html, string name)
      {
         Match match = Regex.Match(html, "<tr[^>]*><td class=\"cwpgName[^>]*>(?:<div[^>]*></div>)*" + Regex.Escape(name) + "</td>.*?</tr>");
         Assert.True(match.Success, "no row " + name);
         return match.Value;
      }

      /// <summary>
      /// Builds a post for control ID G. updates holds property values as JSON and expand holds the
      /// expand state; the third field must not be empty, or nothing is applied.
      /// </summary>
      private static IFormCollection Form(string updates, string expand = "")
      {
         return new FormCollection(new Dictionary<string, StringValues>
         {
            { "G_iwpgZP", updates },
            { "G_iwpgTB", expand },
            { "G_iwpgAF", "1" },
         });
      }

      private static string Render(WebPropertyGridBuilder builder)
      {
         return builder.RenderControl().Value;
      }

      /// <summary>
      /// Children always follow their parent. NoSort keeps declaration order, Alphabetical sorts
      /// across categories, Categorized groups by category in first-seen order, and the default
      /// sorts both categories and their rows.
      /// </summary>
      [Fact]
      public void RendersEachSortOrder()
      {
         string noSort = Render(new WebPropertyGridBuilder("G").PropertySort(PropertySort.NoSort).SelectedObject(new Widget()));
         Assert.Equal(new[] { "Fwbmvbujpo", "Name", "Count", "Enabled", "Size", "Fruit", "Shade", "Picture", "Color", "Serial", "Dimensions", "Width", "Depth" }, RowNames(noSort));
         // PropertySort also accepts the sort's name as a string.
         string alphabetical = Render(new WebPropertyGridBuilder("G").PropertySort("Alphabetical").SelectedObject(new Widget()));
         Assert.Equal(new[] { "Fwbmvbujpo", "Color", "Count", "Dimensions", "Depth", "Width", "Enabled", "Fruit", "Name", "Picture", "Serial", "Shade", "Size" }, RowNames(alphabetical));
         string categorized = Render(new WebPropertyGridBuilder("G").PropertySort(PropertySort.Categorized).SelectedObject(new Widget()));
         Assert.Equal(new[] { "WebPropertyGrid", "Fwbmvbujpo", "Main", "Name", "Count", "Enabled", "Serial", "Dimensions", "Width", "Depth", "Lists", "Size", "Fruit", "Shade", "Picture", "Color" }, RowNames(categorized));
         // With no PropertySort call the rows come sorted by category and then by name.
         string sorted = Render(new WebPropertyGridBuilder("G").SelectedObject(new Widget()));
         Assert.Equal(new[] { "WebPropertyGrid", "Fwbmvbujpo", "Lists", "Color", "Fruit", "Picture", "Shade", "Size", "Main", "Count", "Dimensions", "Depth", "Width", "Enabled", "Name", "Serial" }, RowNames(sorted));
         // Category rows, the notice and collapsed children.
         Assert.Contains("data-iwpgux=\"true\"", Row(sorted, "Main"));
         Assert.Contains("data-iwpgns=\"true\"", Row(sorted, "Width"));
         // Width is a child of Dimensions, so it is indented one step deeper: 48px against 32px
         // for rows directly under a category.
         Assert.Contains("text-indent:48px;", Row(sorted, "Width"));
         Assert.Contains("data-iwpgqj=\"Uijt!tpguxbsf", Row(sorted, "Fwbmvbujpo"));
      }

      [Fact]
      public void RendersValuesListsAndHelp()
      {
         string html = Render(new WebPropertyGridBuilder("G").SelectedObject(new Widget()));
         Assert.Contains("data-iwpgqj=\"The widget's name.\"", Row(html, "Name"));
         Assert.Contains("data-iwpglg=\"http://help/name\"", Row(html, "Name"));
         // Serial has only a getter, and Dimensions has no setter either, so both are marked the
         // same way.
         Assert.Contains("data-iwpgdq=\"true\" onclick=\"iwpgHQ(this);\"", Row(html, "Serial"));
         Assert.Contains("data-iwpgdq=\"true\"", Row(html, "Dimensions"));
         // The enum row points to one shared list span by id: the control ID, then the type's full
         // name with dots turned into underscores.
         Assert.Contains("data-iwpgfj=\"G_Core_Tests_Size\" data-iwpgya=\"true\"", Row(html, "Size"));
         Assert.Contains("<span id=\"G_Core_Tests_Size\" style=\"display:none;\">Small,Large</span>", html);
         Assert.Contains("<span id=\"G_System_Boolean\" style=\"display:none;\">True,False</span>", html);
         // A [key]text list shows the text and keeps the key; its comma is written {comma}.
         Assert.Contains("data-iwpgmz=\"b\" onclick=\"iwpgHQ(this);\">Banana, ripe</td>", Row(html, "Fruit"));
         Assert.Contains("<span data-iwpgrr=\"true\" id=\"G_Core_Tests_FruitConverter\" style=\"display:none;\">[a]Apple,[b]Banana{comma} ripe</span>", html);
         Assert.Contains("data-iwpggg=\"true\" data-iwpgmz=\"#ff0000\"", Row(html, "Shade"));
         Assert.Contains("<span class=\"cwpgColor\" style=\"background-color:#ff0000;\">", Row(html, "Shade"));
         Assert.Contains("data-iwpgok=\"true\" data-iwpgmz=\"/b.png\"", Row(html, "Picture"));
         Assert.Contains("<img alt=\"\" class=\"cwpgImage\" src=\"/b.png\" /><span>&nbsp;</span>Rain</td>", Row(html, "Picture"));
         // A Color is written by name, so Color.Blue becomes Blue.
         Assert.Contains("background-color:Blue;", Row(html, "Color"));
         Assert.Contains("<script type=\"text/javascript\">iwpgXY(\"G\");</script>", html);
         string noObject = Render(new WebPropertyGridBuilder("G"));
         // With no selected object only a message div is written, and no table.
         Assert.Contains("<div class=\"cwpgControl\" data-iwpgil=\"true\" id=\"G\">SelectedObject is null.</div>", noObject);
         Assert.DoesNotContain("<table", noObject);
         // In evaluation mode the notice row is always there, so an object with no properties
         // shows only that row, with its category or, unsorted by category, alone.
         Assert.Equal(new[] { "WebPropertyGrid", "Fwbmvbujpo" }, RowNames(Render(new WebPropertyGridBuilder("G").SelectedObject(new Empty()))));
         Assert.Equal(new[] { "Fwbmvbujpo" }, RowNames(Render(new WebPropertyGridBuilder("G").PropertySort(PropertySort.Alphabetical).SelectedObject(new Empty()))));
      }

      [Fact]
      public void AppliesPostedForm()
      {
         Widget widget = new Widget();
         // Values are URL-escaped: %20 and %u00c5 decode, while the malformed %zz is kept as it
         // is. Count fails to parse, so three of the four updates succeed.
         WebPropertyGridBuilder builder = new WebPropertyGridBuilder("G", Form("{\"Name\":\"Al%20%u00c5s%zz\",\"Count\":\"many\",\"Fruit\":\"a\",\"Dimensions\":{\"Width\":\"42\"}}"))
            .SelectedObject(widget);
         Assert.True(builder.UpdateOccurred);
         Assert.Equal(3, builder.UpdateSuccessCount);
         Assert.Equal(1, builder.UpdateErrorCount);
         Assert.Equal("Al \u00c5s%zz", widget.Name);
         Assert.Equal("a", widget.Fruit);
         Assert.Equal(42, widget.Dimensions.Width);
         // A failed update leaves the old value, 5, in place.
         Assert.Equal(5, widget.Count);
         string html = Render(builder);
         Assert.Contains("data-iwpgqj=\"many is not a valid value for Int32.", Row(html, "Count"));
         Assert.Contains("style=\"color:Red;text-indent:32px;\">Count", Row(html, "Count"));
         // The row still shows the rejected text, many, rather than the value that was kept.
         Assert.Contains("data-iwpgxx=\"true\" onclick=\"iwpgHQ(this);\">many</td>", Row(html, "Count"));
         Assert.Contains("data-iwpgaw=\"true\"", Row(html, "Width"));
         Assert.Contains("data-iwpgrx=\"true\"", Row(html, "Main"));
         Assert.Contains("<span style=\"color:Red;\">1 Property update error(s) occurred.</span>", html);
         // Once the post is applied, the updates field is written back empty.
         Assert.Contains("name=\"G_iwpgZP\" id=\"G_iwpgZP\" value=\"\"", html);
         // Without the state field nothing is applied.
         Widget untouched = new Widget();
         new WebPropertyGridBuilder("G", new FormCollection(new Dictionary<string, StringValues> { { "G_iwpgZP", "{\"Name\":\"X\"}" }, { "G_iwpgTB", "" }, { "G_iwpgAF", "" } })).SelectedObject(untouched);
         Assert.Equal("Bob", untouched.Name);
         // A quote or backslash escaped with a backslash stays in the value.
         Widget quoted = new Widget();
         // The JSON text a \"b\" c:\\ becomes a "b" c:\ in the property.
         new WebPropertyGridBuilder("G", Form("{\"Name\":\"a \\\"b\\\" c:\\\\\",\"Fruit\":\"a\"}")).SelectedObject(quoted);
         Assert.Equal("a \"b\" c:\\", quoted.Name);
         Assert.Equal("a", quoted.Fruit);
      }

      [Fact]
      public void OverrideUpdateErrorReplacesOrClearsTheError()
      {
         // A new exception replaces the message shown for the failed update; setting it to null
         // counts the update as a success.
         WebPropertyGridBuilder replaced = new WebPropertyGridBuilder("G", Form("{\"Count\":\"many\"}"))
            .OverrideUpdateError((s, e) => e.Exception = new Exception(e.PropertyName + " must be a number"))
            .SelectedObject(new Widget());
         Assert.Contains("data-iwpgqj=\"Count must be a number\"", Row(Render(replaced), "Count"));
         WebPropertyGridBuilder cleared = new WebPropertyGridBuilder("G", Form("{\"Count\":\"many\"}"))
            .OverrideUpdateError((s, e) => e.Exception = null)
            .SelectedObject(new Widget());
         Assert.Equal(1, cleared.UpdateSuccessCount);
         Assert.Equal(0, cleared.UpdateErrorCount);
         // Read-only properties are not set.
         WebPropertyGridBuilder readOnly = new WebPropertyGridBuilder("G", Form("{\"Serial\":\"X\"}")).SelectedObject(new Widget());
         // A value posted for the getter-only Serial neither succeeds nor fails; it is skipped.
         Assert.Equal(0, readOnly.UpdateSuccessCount + readOnly.UpdateErrorCount);
      }

      [Fact]
      public void OverridePropertyAttributesHidesOrChangesAProperty()
      {
         // Overrides apply by property name: Count is hidden, and Name is shown as Title,
         // read-only, with a new description.
         string html = Render(new WebPropertyGridBuilder("G")
            .OverridePropertyAttributes((s, e) =>
            {
               if (e.PropertyName == "Count")
               {
                  e.IsBrowsable = false;
               }
               if (e.PropertyName == "Name")
               {
                  e.DisplayName = "Title";
                  e.IsReadOnly = true;
                  e.Description = "Changed.";
               }
            })
            .SelectedObject(new Widget()));
         Assert.DoesNotContain("Count", RowNames(html));
         // The renamed row still carries the property's real name.
         Assert.Contains("data-iwpgez=\"Name\" data-iwpgqj=\"Changed.\"", Row(html, "Title"));
         Assert.Contains("data-iwpgdq=\"true\"", Row(html, "Title"));
      }

      [Fact]
      public void ExpandsNamedRows()
      {
         // Only Main is opened, so Lists stays collapsed. The expand state goes out as
         // HTML-encoded JSON, with the grid's own category open as well.
         string seeded = Render(new WebPropertyGridBuilder("G").SelectedObject(new Widget()).ExpandCategories("Main"));
         Assert.DoesNotContain("data-iwpgns", Row(seeded, "Count"));
         Assert.Contains("data-iwpgns=\"true\"", Row(seeded, "Color"));
         Assert.Contains("value=\"{&quot;WebPropertyGrid&quot;:{&quot;Expand&quot;:&quot;Yes&quot;},&quot;Main&quot;:{&quot;Expand&quot;:&quot;Yes&quot;}}\"", seeded);
         // A posted expand state wins over ExpandCategories, and reaches nested rows.
         string posted = Render(new WebPropertyGridBuilder("G", Form("{}", "{\"Main\":{\"Expand\":\"Yes\",\"Dimensions\":{\"Expand\":\"Yes\"}}}"))
            .SelectedObject(new Widget()).ExpandCategories("Lists"));
         // The posted state opened Main and Dimensions, so Width shows, while Lists stays closed
         // even though ExpandCategories names it.
         Assert.DoesNotContain("data-iwpgns", Row(posted, "Width"));
         Assert.Contains("data-iwpgns=\"true\"", Row(posted, "Color"));
      }

      [Fact]
      public void RendersObjectValuesAndIncludeScript()
      {
         // ObjectValues writes HTML-encoded JSON for the script to draw instead of writing a
         // table.
         string values = Render(new WebPropertyGridBuilder("G").SelectedObject(new Widget()).RenderMode(RenderMode.ObjectValues).Width("300px"));
         Assert.DoesNotContain("<table", values);
         Assert.Contains("<span id=\"G_iwpgHZ\" style=\"display:none;\">{&quot;iwpgTL&quot;:&quot;&quot;,&quot;iwpgKT&quot;:&quot;0&quot;", values);
         Assert.Contains("&quot;iwpgZE&quot;:&quot;auto&quot;,&quot;iwpgDB&quot;:&quot;visible&quot;", values);
         // Values that differ from their defaults, nested like the rows.
         Assert.Contains("&quot;Fruit&quot;:&quot;b&quot;", values);
         Assert.Contains("&quot;Dimensions&quot;:{&quot;Depth&quot;:&quot;20&quot;,&quot;Width&quot;:&quot;10&quot;}", values);
         Assert.Contains("&quot;Enabled&quot;:&quot;False&quot;", values);
         Assert.Contains("<span id=\"G_iwpgTE\" style=\"display:none;\">{&quot;Width&quot;:&quot;300px&quot;}</span>", values);
         // The script is loaded from the control ID followed by _Script.
         Assert.Contains("<script src=\"./G_Script\" type=\"text/javascript\"></script>", values);
         // IncludeScript returns the script itself: a G_Render function that writes the grid,
         // followed by a call to it.
         string script = Render(new WebPropertyGridBuilder("G").SelectedObject(new Widget()).RenderMode("IncludeScript"));
         Assert.StartsWith("/*! Copyright (c) 2000-2024 Norsarex, Inc. */\r\nfunction G_Render(){var iwpgMU=document.getElementById(\"G_iwpgHZ\");", script);
         Assert.Contains("document.write(\"<div class=\\\"cwpgReset\\\"><div class=\\\"\"+iwpgVX.iwpgYQ+\"Control\\\"", script);
         Assert.Contains("value=\\\"\"+iwpgVX.iwpgTL+\"\\\" />", script);
         Assert.Contains("<tr\"+(iwpgGX[3]?\" data-iwpgns=\\\"true\\\"\":\"\")+\">", script);
         Assert.EndsWith("iwpgXY(\\\"G\\\");</script>\");}G_Render();", script);
      }

      [Fact]
      public void SettingsReachTheOutput()
      {
         WebPropertyGridBuilder builder = new WebPropertyGridBuilder("G")
            .ContainerColor("#123456").CategoryBackColor("#010203").ErrorColor("Green").ReadOnlyColor("Gray")
            .HelpBackColor("#eeeeee").SeparatorColor("Black").DropdownBackColor("Yellow")
            .CollapsedImageUrl("/plus.png").DropdownImageUrl("/arrow.png")
            .CustomClassPrefix("my").HelpLinkText("More").LoadingText("Wait").CategoryDescription("A group.")
            .HelpRowCount(2).Width("200px").Height("100px").TabIndex(7).BackColor("White").BorderStyle("Solid")
            .UpdateMode(UpdateMode.AllProperties)
            .Font(f => f.Bold(true).Names("Arial,Sans").Size("9pt"));
         string html = Render(builder.SelectedObject(new Widget()));
         // CustomClassPrefix replaces the class prefix everywhere, giving myContainer, myLoading,
         // myName and so on.
         Assert.Contains("data-iwpgwa=\"#123456\" data-iwpgva=\"my\" data-iwpgke=\"Green\" data-iwpgur=\"More\" data-iwpgch=\"true\" data-iwpgrs=\"true\" data-iwpgjn=\"false\" class=\"myContainer\"", html);
         Assert.Contains("style=\"background-color:White;overflow:auto;\"", html);
         Assert.Contains("<td class=\"myLoading\">&nbsp;Wait&nbsp;</td>", html);
         Assert.Contains("tabindex=\"7\"", html);
         // data-iwpgcg holds the image file name without its folder or extension: /plus.png gives
         // plus.
         Assert.Contains("<img alt=\"\" data-iwpgcg=\"plus\" onclick=\"iwpgOV(this);\" src=\"/plus.png\"", html);
         Assert.Contains("<img alt=\"\" data-iwpgcg=\"arrow\" src=\"/arrow.png\" />", html);
         Assert.Contains("style=\"background-color:#010203;\"><td class=\"myName myCategory\" data-iwpgux=\"true\" data-iwpgqj=\"A group.\"", html);
         Assert.Contains("style=\"color:Gray;text-indent:32px;\">Serial", html);
         Assert.Contains("class=\"mySeparator\" id=\"G_iwpgVP\" style=\"background-color:Black;display:none;\"", html);
         // HelpBackColor #eeeeee is written as #EEEEEE.
         Assert.Contains("class=\"myHelp\" data-iwpgfx=\"2\" id=\"G_iwpgDF\" style=\"background-color:#EEEEEE;display:none;\"", html);
         Assert.Contains("class=\"myDropdown\" id=\"G_iwpgAX\" style=\"background-color:Yellow;display:none;\"", html);
         Assert.Contains("{&quot;BackColor&quot;:&quot;White&quot;,&quot;BorderStyle&quot;:&quot;Solid&quot;,&quot;Font&quot;:{&quot;Bold&quot;:true,&quot;Names&quot;:&quot;Arial,Sans&quot;,&quot;Size&quot;:&quot;9pt&quot;},&quot;Height&quot;:&quot;100px&quot;,&quot;Width&quot;:&quot;200px&quot;}", html);
         // No help pane, no descriptions.
         string noHelp = Render(new WebPropertyGridBuilder("G").HelpRowCount(0).SelectedObject(new Widget()));
         // With HelpRowCount(0) neither the descriptions nor the help pane are written.
         Assert.DoesNotContain("data-iwpgqj", noHelp);
         Assert.DoesNotContain("G_iwpgDF", noHelp);
         Assert.Contains("Version 1.0 - Build 130 (Fwbmvbujpo)<br />", builder.RenderAbout().Value);
      }

      [Fact]
      public void LimitsPropertyCountAndDepth()
      {
         // MaxPropertyCount(3) keeps the first three properties in NoSort order; the notice row is
         // not counted.
         string counted = Render(new WebPropertyGridBuilder("G").PropertySort(PropertySort.NoSort).MaxPropertyCount(3).SelectedObject(new Widget()));
         Assert.Equal(new[] { "Fwbmvbujpo", "Name", "Count", "Enabled" }, RowNames(counted));
         // MaxPropertyDepth(1) keeps the top-level rows, Dimensions among them, but drops their
         // children.
         string shallow = Render(new WebPropertyGridBuilder("G").PropertySort(PropertySort.NoSort).MaxPropertyDepth(1).SelectedObject(new Widget()));
         Assert.DoesNotContain("Width", RowNames(shallow));
         Assert.Contains("Dimensions", RowNames(shallow));
      }
   }
}
