// Loads a page the sample site rendered (saved to pages/ by tests/Samples.Tests) in jsdom, with
// the grid's client script in place of the site's copy, and gives the tests' helpers.
const fs = require("node:fs");
const path = require("node:path");
const { JSDOM } = require("jsdom");

const script = fs.readFileSync(path.join(__dirname, "../../Samples/wwwroot/js/webpropertygrid.js"), "utf8");

function load(name, edit) {
	let html = fs.readFileSync(path.join(__dirname, "pages", name), "utf8");
	html = html.replace("<script src=\"/js/webpropertygrid.js\"></script>", () => "<script>" + script + "</script>");
	if (edit) {
		html = edit(html);
	}
	const dom = new JSDOM(html, { runScripts: "dangerously", pretendToBeVisual: true });
	const window = dom.window;
	const document = window.document;
	const grid = (id) => document.getElementById(id || "WebPropertyGrid1");
	const row = (label, id) => Array.from(grid(id).querySelectorAll("tr")).find((tr) =>
		Array.from(tr.cells[0].childNodes).some((node) => node.nodeType == 3 && node.nodeValue == label));
	const key = (target, name) => target.dispatchEvent(new window.KeyboardEvent("keydown", { key: name, bubbles: true, cancelable: true }));
	const submit = () => document.querySelector("form").dispatchEvent(new window.Event("submit", { cancelable: true }));
	const field = (suffix, id) => document.getElementById((id || "WebPropertyGrid1") + "_" + suffix).value;
	const value = (label) => Array.from(row(label).cells[1].childNodes).filter((node) => node.nodeType == 3).map((node) => node.nodeValue).join("");
	return { window, document, grid, row, key, submit, field, value };
}

module.exports = { load };
