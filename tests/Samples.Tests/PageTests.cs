using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// The sample site runs in memory. The factory is shared across the class, and each test
    /// instance gets its own client.
    /// </summary>
    public class PageTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        public PageTests(WebApplicationFactory<Program> factory)
        {
            client = factory.CreateClient();
        }

        /// <summary>
        /// Keeps a page as the site serves it, for the client script's tests in tests/client.
        /// </summary>
        private static string Save(string name, string page)
        {
            string folder = AppContext.BaseDirectory;
            // Walks up from the test output folder to the folder holding the solution file.
            while (!File.Exists(Path.Combine(folder, "WebPropertyGrid.sln")))
            {
                folder = Path.GetDirectoryName(folder)!;
            }
            folder = Path.Combine(folder, "tests", "client", "pages");
            // CreateDirectory does nothing if the folder exists, and WriteAllText overwrites any
            // earlier page.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), page);
            // Returns the page so a call can wrap Get or Post inline.
            return page;
        }

        private async Task<string> Get(string url)
        {
            HttpResponseMessage response = await client.GetAsync(url);
            // Checked before reading, so a failure reports the status rather than an error page.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Posts what a browser posts for a grid: its state field, its expand state and its
        /// updates, whose values the page's script passes through escape().
        /// </summary>
        private async Task<string> Post(string url, string updates, string id = "WebPropertyGrid1", params (string, string)[] more)
        {
            // AF "1" must be posted or the grid applies nothing; TB is left empty so no expand
            // state is sent.
            var fields = new List<KeyValuePair<string, string>>
            {
                new(id + "_iwpgAF", "1"),
                new(id + "_iwpgTB", ""),
                new(id + "_iwpgZP", updates),
            };
            // Extra fields stand in for button clicks, hidden inputs or a second grid's fields.
            fields.AddRange(more.Select(field => new KeyValuePair<string, string>(field.Item1, field.Item2)));
            // The form is URL-encoded once more on top of escape(); the grid has to strip both
            // layers.
            HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(fields));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        [Theory]
        [InlineData("/")]
        [InlineData("/Appearance/StandardAppearance")]
        [InlineData("/Appearance/CustomizedAppearance")]
        [InlineData("/Appearance/StyleSheetReplacement")]
        [InlineData("/BasicFeatures/KeyboardInterface")]
        [InlineData("/BasicFeatures/CategoryExpanding")]
        [InlineData("/DynamicDimensions/DynamicWidth")]
        [InlineData("/DynamicDimensions/DynamicHeight")]
        [InlineData("/DynamicDimensions/DynamicWidthAndHeight")]
        public async Task BoxPagesShowAndApplyTheBox(string url)
        {
            string page = await Get(url);
            if (url == "/Appearance/StandardAppearance")
            {
                // Each URL runs separately and every page shows the same box, so one copy is
                // enough.
                Save("StandardAppearance.html", page);
            }
            Assert.Contains("data-iwpgil=\"true\" id=\"WebPropertyGrid1\"", page);
            Assert.Contains("<div style=\"display:inline-block;background-color:#ffffe0;border-color:#000080;border-style:solid;border-width:1px;font-family:arial;font-size:12pt;color:#000080;padding:10px;\">A box", page);
            Assert.Contains("<a href=\"/BasicFeatures/ContactForm\">", page);
            // %u00e9 arrives as é and renders as &#233;. The posted result holds only the posted
            // styles, with the border style in lower case.
            string posted = await Post(url, "{\"Text\":\"Posted%20%u00e9\",\"BackColor\":\"#ff0000\",\"BorderStyle\":\"Dotted\",\"Font\":{\"Bold\":\"True\"}}");
            Assert.Contains("<div style=\"display:inline-block;background-color:#ff0000;border-style:dotted;font-weight:bold;\">Posted &#233;</div>", posted);
        }

        [Fact]
        public async Task BoxPagesSetTheirOwnAppearance()
        {
            Assert.Contains("data-iwpgwa=\"#4682B4\"", await Get("/Appearance/CustomizedAppearance"));
            string replaced = await Get("/Appearance/StyleSheetReplacement");
            Assert.Contains("class=\"ssrControl\"", replaced);
            Assert.Contains("/css/stylesheetreplacement.css", replaced);
            Assert.DoesNotContain("/css/webpropertygrid.css", replaced);
            Assert.Contains("/css/webpropertygrid.css", await Get("/Appearance/StandardAppearance"));
            Assert.Contains("class=\"cwpgContainer\" id=\"WebPropertyGrid1_iwpgXQ\" onscroll=\"iwpgWK();\" style=\"background-color:white;overflow-y:auto;\"", await Get("/DynamicDimensions/DynamicWidth"));
            Assert.Contains("style=\"background-color:white;overflow-x:auto;\"", await Get("/DynamicDimensions/DynamicHeight"));
            Assert.Contains("onscroll=\"iwpgWK();\" style=\"background-color:white;\"", await Get("/DynamicDimensions/DynamicWidthAndHeight"));
            Assert.Contains("&quot;Appearance&quot;:{&quot;Expand&quot;:&quot;Yes&quot;}", await Get("/BasicFeatures/CategoryExpanding"));
            // A box with no border style draws without one.
            Assert.Equal("<div style=\"display:inline-block;\"></div>", Samples.Extensions.BoxExtensions.BoxDetails_Results(null!, new Samples.Models.BoxDetails { BorderStyle = null! }).Value);
        }

        [Fact]
        public async Task ContactFormSavesOrReportsErrors()
        {
            Assert.Contains("No data entered.", await Get("/BasicFeatures/ContactForm"));
            // Shared by both posts, so only ZIP differs. The empty Address2 leaves no line in the
            // saved address.
            const string valid = "\"FirstName\":\"Ann\",\"LastName\":\"Lee\",\"Address1\":\"1%20Main%20St\",\"Address2\":\"\",\"City\":\"Springfield\",\"State\":\"IL\",\"PhoneType\":\"Mobile\",\"PhoneNumber\":\"555-555-1234\",\"Email\":\"ann@mail.example\"";
            string saved = await Post("/BasicFeatures/ContactForm", "{" + valid + ",\"ZIP\":\"62701\"}");
            Assert.Contains("Ann Lee<br />1 Main St<br />Springfield, IL 62701<br />Mobile: 555-555-1234<br />ann@mail.example", saved);
            // "627" fails the ZIP format, so nothing is saved and the rejected value is shown in
            // the error cell.
            string rejected = Save("ContactFormRejected.html", await Post("/BasicFeatures/ContactForm", "{" + valid + ",\"ZIP\":\"627\"}"));
            Assert.Contains("1 update errors encountered, save canceled.", rejected);
            Assert.Contains("data-iwpgqj=\"Please use format &quot;12345&quot; or &quot;12345-1234&quot;.\"", rejected);
            Assert.Contains("data-iwpgxx=\"true\" onclick=\"iwpgHQ(this);\">627</td>", rejected);
        }

        [Fact]
        public async Task DropdownKeyValuePairsShowsTheLookupAndTheChoices()
        {
            string page = await Get("/BasicFeatures/DropdownKeyValuePairs");
            Assert.Contains("P103</td><td style=\"white-space:nowrap;\">Digital camera", page);
            Assert.Contains("Product = Not selected", page);
            string posted = await Post("/BasicFeatures/DropdownKeyValuePairs", "{\"Product\":\"P103\",\"Color\":\"#DEDB5A\"}");
            Assert.Contains("Product = P103", posted);
            Assert.Contains("data-iwpgmz=\"P103\" onclick=\"iwpgHQ(this);\">Digital camera</td>", posted);
        }

        [Fact]
        public async Task PropertySortingTogglesTheOrder()
        {
            string page = await Get("/BasicFeatures/PropertySorting");
            Assert.Contains("<input name=\"PropertySort\" type=\"hidden\" value=\"Categorized\" />", page);
            Assert.Contains("data-iwpgux=\"true\"", page);
            // "ImageButton2.x" is what a browser posts for an image-button click. It flips
            // Categorized to Alphabetical while the grid's update is still applied.
            string posted = await Post("/BasicFeatures/PropertySorting", "{\"Memory\":\"16%20GB\"}", "WebPropertyGrid1", ("ImageButton2.x", "3"), ("PropertySort", "Categorized"));
            Assert.Contains("value=\"Alphabetical\"", posted);
            // After the flip, the Hardware category row is no longer rendered.
            Assert.DoesNotContain("data-iwpgux=\"true\" data-iwpgqj=\"A property group.\" onclick=\"iwpgWT(this);\"><div class=\"cwpgPlusImage\" data-iwpgcg=\"plus\" onclick=\"iwpgOV(this);\" style=\"display:none;\"></div><div class=\"cwpgMinusImage\" data-iwpgcg=\"minus\" onclick=\"iwpgKA(this);\"></div>Hardware", posted);
            Assert.Contains("Memory = 16 GB", posted);
        }

        [Fact]
        public async Task RenderModesLoadsItsGridFromTheScriptAction()
        {
            string page = Save("RenderModes.html", await Get("/BasicFeatures/RenderModes"));
            Assert.Contains("<span id=\"WebPropertyGrid1_iwpgHZ\" style=\"display:none;\">", page);
            Assert.Contains("<script src=\"./WebPropertyGrid1_Script\" type=\"text/javascript\"></script>", page);
            Assert.DoesNotContain("<table class=\"cwpgTable\"", page);
            Assert.Contains("A box</div>", page);
            Assert.Contains("&quot;Text&quot;:&quot;Posted&quot;", await Post("/BasicFeatures/RenderModes", "{\"Text\":\"Posted\"}"));
            // The page loads the script by the relative "./WebPropertyGrid1_Script", so the action
            // sits under /BasicFeatures/.
            HttpResponseMessage script = await client.GetAsync("/BasicFeatures/WebPropertyGrid1_Script");
            Assert.Equal("application/x-javascript", script.Content.Headers.ContentType?.MediaType);
            string text = Save("WebPropertyGrid1_Script.js", await script.Content.ReadAsStringAsync());
            // The trims tolerate whitespace around the script body.
            Assert.StartsWith("/*! Copyright (c) 2000-2024 Norsarex, Inc. */", text.TrimStart());
            Assert.EndsWith("WebPropertyGrid1_Render();", text.TrimEnd());
        }

        [Fact]
        public async Task UpdateModesLinksEachModeAndApplies()
        {
            Assert.Contains("data-iwpgrs=\"false\" data-iwpgjn=\"false\"", Save("UpdateModes.html", await Get("/BasicFeatures/UpdateModes")));
            // The trailing number selects the mode: 0 gives rs false and jn true, 2 gives rs true
            // and jn false.
            string none = await Get("/BasicFeatures/UpdateModes/0");
            Assert.Contains("<a href=\"/BasicFeatures/UpdateModes/0\" style=\"border-color:gray;color:green;", none);
            Assert.Contains("data-iwpgrs=\"false\" data-iwpgjn=\"true\"", none);
            string all = await Post("/BasicFeatures/UpdateModes/2", "{\"HomeRuns\":\"30\"}");
            Assert.Contains("data-iwpgrs=\"true\" data-iwpgjn=\"false\"", all);
            Assert.Contains("onclick=\"iwpgHQ(this);\">30</td>", all);
        }

        [Fact]
        public async Task ClientSidePagesPrintThePostedValues()
        {
            Assert.Contains("No data submitted.", Save("PropertyValidation.html", await Get("/ClientSideFeatures/PropertyValidation")));
            // "May%201%2C%202020" decodes to "May 1, 2020". The nested Object prints its three
            // colors in order.
            string types = await Post("/ClientSideFeatures/PropertyValidation", "{\"Boolean\":\"true\",\"Date\":\"May%201%2C%202020\",\"Number\":\"7\",\"String\":\"hi\",\"Object\":{\"ColorA\":\"red\",\"ColorB\":\"green\",\"ColorC\":\"blue\"}}");
            Assert.Contains("Boolean = true<br />Date = May 1, 2020<br />Number = 7<br />String = hi<br />Object = {red, green, blue}", types);

            Assert.Contains("data-iwpgok=\"true\"", Save("SelectionChange.html", await Get("/ClientSideFeatures/SelectionChange")));
            // Posts all seven days, Monday as Snow and the rest as Rain. The page prints each
            // image's file name without folder or extension.
            string days = "{" + string.Join(",", new[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" }.Select(day => "\"" + day + "\":\"/Images/SelectionChange/Small/" + (day == "Monday" ? "Snow" : "Rain") + ".png\"")) + "}";
            Assert.Contains("Monday = Snow<br />Tuesday = Rain", await Post("/ClientSideFeatures/SelectionChange", days));

            Assert.Contains("<input id=\"Button1\" type=\"button\" value=\"Click me\" style=\"background-color:#add8e6;", Save("ClientControlEditor.html", await Get("/ClientSideFeatures/ClientControlEditor")));
            Assert.Contains("value=\"Pressed\" style=\"background-color:#ff0000;", await Post("/ClientSideFeatures/ClientControlEditor", "{\"Text\":\"Pressed\",\"BackColor\":\"#ff0000\"}"));

            // "%3B%20" decodes to "; ", which splits To into two addresses; the angle brackets are
            // HTML-encoded.
            string email = await Post("/ClientSideFeatures/CustomPicker", "{\"From\":\"anna@mail.example\",\"To\":\"bruno@mail.example%3B%20carla@mail.example\",\"Subject\":\"Hi\",\"Body\":\"Bye\"}");
            Assert.Contains("From: &lt;anna@mail.example&gt;<br />To: &lt;bruno@mail.example&gt;, &lt;carla@mail.example&gt;<br />Subject: Hi<br />", email);
            string picker = Save("CustomPicker.html", await Get("/ClientSideFeatures/CustomPicker"));
            Assert.Contains("data-iwpggd=\"exclusive\"", picker);
            Assert.Contains("<div id=\"RadioButtonPicker\" style=\"display:none;\">", picker);
            Assert.Contains("<input onclick=\"SaveSettingsAndClose('CheckBoxPicker');\" type=\"button\" value=\"OK\" />", picker);
        }

        [Fact]
        public async Task PropertySettingPostsEachGridSeparately()
        {
            string page = Save("PropertySetting.html", await Get("/ClientSideFeatures/PropertySetting"));
            Assert.Contains("Waffle with blueberries", page);
            Assert.Contains("Eggs and toast", page);
            // Two grids post in one form, and each applies only its own id-prefixed fields.
            string posted = await Post("/ClientSideFeatures/PropertySetting", "{\"Breakfast\":\"Pancakes\"}", "WebPropertyGrid1",
                ("WebPropertyGrid2_iwpgAF", "1"), ("WebPropertyGrid2_iwpgTB", ""), ("WebPropertyGrid2_iwpgZP", "{\"Breakfast\":\"Porridge\"}"));
            Assert.Contains("onclick=\"iwpgHQ(this);\">Pancakes</td>", posted);
            Assert.Contains("onclick=\"iwpgHQ(this);\">Porridge</td>", posted);
        }
    }
}
