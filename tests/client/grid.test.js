// Tests of the grid's client script (Samples/wwwroot/js/webpropertygrid.js) on pages the
// sample site renders: tests/Samples.Tests saves them to pages/ when the README's test command
// runs it first.
const { test } = require("node:test");
const assert = require("node:assert");
const fs = require("node:fs");
const path = require("node:path");
const { load } = require("./page");

test("shows the rows, the marks and the posted errors", () => {
	const page = load("StandardAppearance.html");
	assert.equal(page.document.getElementById("WebPropertyGrid1_iwpgLT").style.display, "none");
	assert.equal(page.document.getElementById("WebPropertyGrid1_iwpgVK").style.display, "");
	assert.equal(page.row("Bold").style.display, "none");
	assert.equal(page.row("BackColor").style.display, "");
	assert.ok(page.row("BackColor").cells[2].querySelector(".cwpgArrowImage"));
	assert.equal(page.document.getElementById("WebPropertyGrid1_iwpgDF").style.display, "block");
	assert.equal(page.document.getElementById("WebPropertyGrid1_iwpgXQ").style.height, "300px");
	assert.notEqual(page.field("iwpgAF"), "");

	const rejected = load("ContactFormRejected.html");
	assert.ok(rejected.row("ZIP code").cells[2].querySelector(".cwpgExclamationImage"));
	assert.match(rejected.document.getElementById("WebPropertyGrid1_iwpgDF").textContent, /1 Property update error\(s\) occurred\./);
	rejected.window.iwpgWT(rejected.row("ZIP code").cells[0]);
	assert.match(rejected.document.getElementById("WebPropertyGrid1_iwpgDF").textContent, /ZIP code.*Please use format "12345" or "12345-1234"\./);
});

test("a row click selects it and shows its description and help link", () => {
	const page = load("StandardAppearance.html");
	page.row("Padding").cells[0].click();
	assert.ok(page.row("Padding").classList.contains("cwpgSelected"));
	const help = page.document.getElementById("WebPropertyGrid1_iwpgDF");
	assert.equal(help.querySelector("b").textContent, "Padding");
	assert.equal(help.querySelector("span").textContent, "The space between the border and the text.");
	page.row("Appearance").cells[0].click();
	assert.ok(!page.row("Padding").classList.contains("cwpgSelected"));
	assert.equal(help.querySelector("span").textContent, "A property group.");

	const picker = load("SelectionChange.html");
	assert.equal(picker.row("Monday").cells[1].querySelector("img").getAttribute("src"), "/Images/SelectionChange/Small/Sunny.png");
});

test("a value edits in place: Enter commits, Escape cancels", () => {
	const page = load("StandardAppearance.html");
	page.row("Text").cells[1].click();
	const input = page.row("Text").cells[1].querySelector("input");
	assert.equal(input.value, "A box");
	input.value = "New text";
	page.key(input, "Enter");
	assert.equal(page.value("Text"), "New text");
	assert.ok(page.row("Text").cells[2].querySelector(".cwpgDirtyImage"));
	page.row("BorderStyle").cells[1].click();
	const second = page.row("BorderStyle").cells[1].querySelector("input");
	second.value = "Dotted";
	page.key(second, "Escape");
	assert.equal(page.value("BorderStyle"), "Solid");
	assert.equal(page.row("BorderStyle").cells[1].querySelector("input"), null);
	page.submit();
	// The page posts every property (UpdateMode.AllProperties).
	const posted = JSON.parse(page.field("iwpgZP"));
	assert.equal(posted.Text, "New%20text");
	assert.equal(posted.BorderStyle, "Solid");
});

test("a list value is picked from the dropdown", () => {
	const page = load("StandardAppearance.html");
	const dropdown = page.document.getElementById("WebPropertyGrid1_iwpgAX");
	page.row("BackColor").cells[1].click();
	assert.equal(dropdown.style.display, "block");
	const red = Array.from(dropdown.children).find((item) => item.textContent == "Red");
	assert.equal(red.querySelector(".cwpgColor").style.backgroundColor, "rgb(255, 0, 0)");
	red.click();
	assert.equal(dropdown.style.display, "none");
	assert.equal(page.value("BackColor"), "Red");
	assert.equal(page.row("BackColor").cells[1].getAttribute("data-iwpgmz"), "#ff0000");
	assert.equal(page.row("BackColor").cells[1].querySelector(".cwpgColor").style.backgroundColor, "rgb(255, 0, 0)");
	// An editable list opens from its arrow; its value cell takes typed text.
	page.window.iwpgMS(page.row("Padding").cells[2]);
	Array.from(dropdown.children).find((item) => item.textContent == "25px").click();
	page.submit();
	const posted = JSON.parse(page.field("iwpgZP"));
	assert.equal(posted.BackColor, "%23ff0000");
	assert.equal(posted.Padding, "25px");

	const images = load("SelectionChange.html");
	images.row("Monday").cells[1].click();
	const list = images.document.getElementById("WebPropertyGrid1_iwpgAX");
	const rain = Array.from(list.children).find((item) => item.textContent == "Rain");
	assert.equal(rain.querySelector("img").getAttribute("src"), "/Images/SelectionChange/Small/Rain.png");
	rain.click();
	assert.equal(images.row("Monday").cells[1].querySelector("img").getAttribute("src"), "/Images/SelectionChange/Small/Rain.png");
});

test("plus and minus expand and collapse", () => {
	const page = load("StandardAppearance.html");
	const font = page.row("Font");
	font.querySelector("[data-iwpgcg=plus]").click();
	assert.equal(page.row("Bold").style.display, "");
	assert.equal(font.querySelector("[data-iwpgcg=plus]").style.display, "none");
	page.row("Appearance").querySelector("[data-iwpgcg=minus]").click();
	assert.equal(page.row("BackColor").style.display, "none");
	assert.equal(page.row("Bold").style.display, "none");
	page.row("Appearance").querySelector("[data-iwpgcg=plus]").click();
	// Font kept its own state while its category was collapsed.
	assert.equal(page.row("Bold").style.display, "");
	page.submit();
	assert.deepEqual(JSON.parse(page.field("iwpgTB")), {
		WebPropertyGrid: { Expand: "Yes" }, Appearance: { Expand: "Yes", Font: { Expand: "Yes" } }, Layout: { Expand: "Yes" }, Misc: { Expand: "Yes" }
	});
});

test("keys move, expand, collapse, edit and cancel on the selected row", () => {
	const page = load("StandardAppearance.html");
	const holder = page.document.getElementById("WebPropertyGrid1_iwpgQB");
	page.row("BorderWidth").cells[0].click();
	page.key(holder, "ArrowDown");
	assert.ok(page.row("Font").classList.contains("cwpgSelected"));
	page.key(holder, "ArrowRight");
	assert.equal(page.row("Bold").style.display, "");
	page.key(holder, "ArrowDown");
	assert.ok(page.row("Bold").classList.contains("cwpgSelected"));
	page.key(holder, "ArrowLeft");
	assert.ok(page.row("Font").classList.contains("cwpgSelected"));
	page.key(holder, "ArrowLeft");
	assert.equal(page.row("Bold").style.display, "none");
	page.key(holder, "ArrowUp");
	page.key(holder, "Enter");
	const dropdown = page.document.getElementById("WebPropertyGrid1_iwpgAX");
	assert.equal(page.row("BorderWidth").cells[1].querySelector("input").value, "1px");
	page.key(page.row("BorderWidth").cells[1].querySelector("input"), "Escape");
	page.key(holder, "ArrowUp");
	page.key(holder, "ArrowUp");
	page.key(holder, "Enter");
	assert.equal(dropdown.style.display, "block");
	page.key(dropdown, "ArrowDown");
	page.key(dropdown, "Enter");
	assert.equal(page.value("BorderColor"), "DarkBlue");
	page.key(holder, "Enter");
	page.key(dropdown, "Escape");
	assert.equal(dropdown.style.display, "none");
});

test("submit posts the edits by the grid's update mode", () => {
	const posted = (mode) => {
		const page = load("UpdateModes.html", (html) => html.replace("data-iwpgrs=\"false\" data-iwpgjn=\"false\"", mode));
		page.row("Team").cells[1].click();
		const input = page.row("Team").cells[1].querySelector("input");
		input.value = "Giants \"NY\"";
		page.key(input, "Enter");
		page.submit();
		return JSON.parse(page.field("iwpgZP"));
	};
	assert.deepEqual(posted("data-iwpgrs=\"false\" data-iwpgjn=\"true\""), {});
	assert.deepEqual(posted("data-iwpgrs=\"false\" data-iwpgjn=\"false\""), { Team: "Giants%20%22NY%22" });
	assert.deepEqual(posted("data-iwpgrs=\"true\" data-iwpgjn=\"false\""), { HomeRuns: "21", Player: "Casey", Position: "Center%20field", Team: "Giants%20%22NY%22" });

	const both = load("PropertySetting.html");
	both.row("Lunch", "WebPropertyGrid2").cells[1].click();
	const lunch = both.row("Lunch", "WebPropertyGrid2").cells[1].querySelector("input");
	lunch.value = "Soup";
	both.key(lunch, "Enter");
	both.submit();
	assert.equal(JSON.parse(both.field("iwpgZP", "WebPropertyGrid2")).Lunch, "Soup");
	assert.equal(JSON.parse(both.field("iwpgZP", "WebPropertyGrid1")).Lunch, "Ham%20and%20cheese%20wrap");
});

test("ObjectValues and IncludeScript rebuild the grid from the spans", () => {
	const generated = fs.readFileSync(path.join(__dirname, "pages", "WebPropertyGrid1_Script.js"), "utf8");
	const page = load("RenderModes.html", (html) => html
		// Inline here, so its own script tag is split as the HTML parser needs.
		.replace("<script src=\"./WebPropertyGrid1_Script\" type=\"text/javascript\"></script>", () => "<script>" + generated.replace(/<\/script>/g, "<\\/script>") + "</script>")
		.replace("&quot;Text&quot;:&quot;A box&quot;", "&quot;Text&quot;:&quot;From the span&quot;")
		.replace(/<span id="WebPropertyGrid1_iwpgHZ"/, "<span id=\"WebPropertyGrid1_iwpgLZ\" style=\"display:none;\">{&quot;Layout&quot;:{&quot;Expand&quot;:&quot;Yes&quot;}}</span>$&"));
	assert.equal(page.window.iwpgQY("2,3,1").join(), "false,false,true,true,true,false");
	assert.equal(page.window.iwpgRZ("{&quot;a&quot;:&quot;&lt;&amp;lt;&quot;}"), "{\"a\":\"<&lt;\"}");
	assert.ok(page.grid());
	assert.equal(page.value("Text"), "From the span");
	assert.equal(page.value("BackColor"), "LightYellow");
	assert.equal(page.row("Text").style.display, "none");
	assert.equal(page.row("Padding").style.display, "");
	page.submit();
	assert.equal(JSON.parse(page.field("iwpgZP")).Text, "From%20the%20span");
	assert.notEqual(page.field("iwpgAF"), "");
});
