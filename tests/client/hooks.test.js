// Tests of the page hooks the grid's client script calls, through the ClientSideFeatures pages'
// own scripts, on pages the sample site renders (saved to pages/ by tests/Samples.Tests).
const { test } = require("node:test");
const assert = require("node:assert");
const { load } = require("./page");

function type(page, label, text) {
	page.row(label).cells[1].click();
	const input = page.row(label).cells[1].querySelector("input");
	input.value = text;
	page.key(input, "Enter");
}

test("selecting a day shows its forecast image", () => {
	const page = load("SelectionChange.html");
	const image = page.document.getElementById("ForecastImage");
	assert.equal(image.style.visibility, "hidden");
	page.row("Thursday").cells[0].click();
	assert.equal(image.getAttribute("src"), "/Images/SelectionChange/Small/Cloudy.png");
	assert.equal(image.style.visibility, "visible");
});

test("validation rejects an edit with a message and accepts a good one", () => {
	const page = load("PropertyValidation.html");
	const help = page.document.getElementById("WebPropertyGrid1_iwpgDF");
	type(page, "Number", "many");
	assert.equal(page.value("Number"), "123.45");
	assert.match(help.textContent, /Number must be a number/);
	type(page, "Date", "not a date");
	assert.equal(page.value("Date"), "June 14, 2013");
	assert.match(help.textContent, /Date must be a date/);
	type(page, "Boolean", "maybe");
	assert.equal(page.value("Boolean"), "false");
	type(page, "Boolean", "true");
	type(page, "Number", "-7.5");
	type(page, "String", "anything at all");
	page.submit();
	const posted = JSON.parse(page.field("iwpgZP"));
	assert.equal(posted.Boolean, "true");
	assert.equal(posted.Number, "-7.5");
	assert.equal(posted.Date, "June%2014%2C%202013");
	assert.equal(posted.String, "anything%20at%20all");
});

test("the page's button follows each change before any post", () => {
	const page = load("ClientControlEditor.html");
	const button = page.document.getElementById("Button1");
	type(page, "Text", "Press here");
	assert.equal(button.value, "Press here");
	page.row("BackColor").cells[1].click();
	Array.from(page.document.getElementById("WebPropertyGrid1_iwpgAX").children).find((item) => item.textContent == "Red").click();
	assert.equal(button.style.backgroundColor, "rgb(255, 0, 0)");
	type(page, "Width", "200px");
	assert.equal(button.style.width, "200px");
});

test("a picker sets its row through SetValue", () => {
	const page = load("CustomPicker.html");
	const checkBoxes = page.document.getElementById("CheckBoxPicker");
	page.window.iwpgMS(page.row("To:").cells[2]);
	assert.equal(checkBoxes.style.display, "block");
	assert.ok(page.document.getElementById("CheckBoxList1_1").checked);
	page.document.getElementById("CheckBoxList1_3").checked = true;
	checkBoxes.querySelector("input[value=OK]").click();
	assert.equal(checkBoxes.style.display, "none");
	assert.equal(page.value("To:"), "bruno@mail.example; dario@mail.example");
	assert.ok(page.row("To:").cells[2].querySelector(".cwpgDirtyImage"));

	const radios = page.document.getElementById("RadioButtonPicker");
	page.window.iwpgMS(page.row("From:").cells[2]);
	page.document.getElementById("RadioButtonList1_2").checked = true;
	radios.querySelector("input[value=Cancel]").click();
	assert.equal(radios.style.display, "none");
	assert.equal(page.value("From:"), "anna@mail.example");
	page.submit();
	const posted = JSON.parse(page.field("iwpgZP"));
	assert.equal(posted.To, "bruno@mail.example%3B%20dario@mail.example");
	assert.equal(posted.From, "anna@mail.example");
});
