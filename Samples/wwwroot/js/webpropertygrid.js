/*
 * The WebPropertyGrid's client script: it shows the rows the server renders, edits them in place
 * and writes the edits and the expand state into the grid's hidden fields when the form posts.
 * Plain JavaScript, no library.
 */

var iwpgGrids = {};

/* ---- helpers for the server's script mode ---- */

/* Undoes the HTML encoding of a span's innerHTML. */
function iwpgRZ(text) {
	return text.replace(/&lt;/g, "<").replace(/&gt;/g, ">").replace(/&quot;/g, "\"")
		.replace(/&#39;/g, "'").replace(/&nbsp;/g, "\u00a0").replace(/&amp;/g, "&");
}

/* Expands run lengths "2,3,1", which alternate false, true, false..., into booleans. */
function iwpgQY(text) {
	var flags = [];
	var runs = String(text).split(",");
	for (var i = 0; i < runs.length; i++) {
		for (var j = parseInt(runs[i], 10) || 0; j > 0; j--) {
			flags.push(i % 2 == 1);
		}
	}
	return flags;
}

/* Maps each flag to one of two strings. */
function iwpgEC(flags, whenFalse, whenTrue) {
	var result = [];
	for (var i = 0; i < flags.length; i++) {
		result.push(flags[i] ? whenTrue : whenFalse);
	}
	return result;
}

/* HTML-encodes text. */
function iwpgUN(text) {
	return String(text).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;");
}

/* ---- the grid ---- */

function iwpgGridOf(element) {
	var root = element.closest("[data-iwpgil]");
	return root ? iwpgGrids[root.id] : null;
}

function iwpgRowOf(element) {
	var grid = iwpgGridOf(element);
	var tr = element.closest("tr");
	for (var i = 0; grid && i < grid.rows.length; i++) {
		if (grid.rows[i].tr == tr) {
			return grid.rows[i];
		}
	}
	return null;
}

function iwpgPart(grid, suffix) {
	return document.getElementById(grid.id + "_" + suffix);
}

/* The text of the value cell: the text that follows its swatch or image. */
function iwpgGetText(cell) {
	var text = "";
	for (var node = cell.lastChild; node && node.nodeType == 3; node = node.previousSibling) {
		text = node.nodeValue + text;
	}
	return text;
}

function iwpgCssColor(color) {
	var parts = /^\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*$/.exec(color);
	return parts ? "rgb(" + parts[1] + "," + parts[2] + "," + parts[3] + ")" : color;
}

/* Shows a value in its cell; for a list of [key]text items the key goes with it. */
function iwpgShowValue(row, text, key) {
	var cell = row.value;
	while (cell.lastChild && cell.lastChild.nodeType == 3) {
		cell.removeChild(cell.lastChild);
	}
	cell.appendChild(document.createTextNode(text));
	if (key != null) {
		row.value.setAttribute("data-iwpgmz", key);
	}
	var swatch = cell.querySelector("." + row.grid.prefix + "Color");
	if (swatch) {
		swatch.style.backgroundColor = iwpgCssColor(key != null && row.value.hasAttribute("data-iwpggg") ? key : text);
	}
	var image = cell.querySelector("img");
	if (image && key != null) {
		image.src = key || "data:image/gif;base64,R0lGODlhAQABAIAAAAAAAAAAACH5BAEBAAAALAAAAAABAAEAAAICRAEAOw==";
	}
}

/* The items of a row's list: {key, text}; the key is null for plain items. */
function iwpgListItems(row) {
	var span = document.getElementById(row.value.getAttribute("data-iwpgfj"));
	var items = [];
	if (!span || span.textContent == "") {
		return items;
	}
	var parts = span.textContent.split(",");
	for (var i = 0; i < parts.length; i++) {
		var part = parts[i].replace(/\{comma\}/g, ",");
		var match = /^\[([^\]]*)\](.*)$/.exec(part);
		items.push(match ? { key: match[1], text: match[2] } : { key: null, text: part });
	}
	return items;
}

/* The item of a row's [key]text list with that key, if any. */
function iwpgKeyItem(row, key) {
	return iwpgListItems(row).filter(function (item) { return item.key != null && item.key == key; })[0];
}

/* The property's path, "Font.Bold": names of its property ancestors, categories left out. */
function iwpgPath(row) {
	var names = [];
	for (var r = row; r; r = r.parent) {
		if (!r.isCategory) {
			names.unshift(r.name);
		}
	}
	return names.join(".");
}

/* The page's hook {id}_{name}, when the page defines it. */
function iwpgHook(grid, name) {
	var hook = window[grid.id + "_" + name];
	return typeof hook == "function" ? hook : null;
}

function iwpgFocus(grid) {
	var holder = iwpgPart(grid, "iwpgQB");
	if (holder) {
		holder.focus({ preventScroll: true });
	}
}

function iwpgPostValue(row) {
	var key = row.value.getAttribute("data-iwpgmz");
	if (key != null && (key != "" || row.changed)) {
		return key;
	}
	return iwpgGetText(row.value);
}

function iwpgMark(grid, row) {
	row.icon.querySelectorAll("[data-iwpgmark]").forEach(function (mark) { mark.remove(); });
	var template = null;
	if (row.value.hasAttribute("data-iwpgxx") && !row.value.hasAttribute("data-iwpgwc") && !row.changed) {
		template = iwpgPart(grid, "iwpgPT");
	} else if (row.changed || row.value.hasAttribute("data-iwpgaw")) {
		template = iwpgPart(grid, "iwpgLM");
	}
	if (template && template.firstElementChild) {
		var mark = template.firstElementChild.cloneNode(true);
		mark.setAttribute("data-iwpgmark", "true");
		row.icon.appendChild(mark);
	}
}

/* Shows or hides each row by whether all its ancestors are expanded. */
function iwpgLayout(grid) {
	grid.rows.forEach(function (row) {
		var shown = true;
		for (var p = row.parent; p; p = p.parent) {
			shown = shown && p.expanded;
		}
		row.tr.style.display = shown ? "" : "none";
		if (row.plus) {
			row.plus.style.display = row.expanded ? "none" : "";
			row.minus.style.display = row.expanded ? "" : "none";
		}
	});
}

function iwpgSetExpanded(row, expanded) {
	if (row && row.children.length > 0) {
		row.expanded = expanded;
		iwpgLayout(row.grid);
	}
}

function iwpgOV(image) {
	iwpgSetExpanded(iwpgRowOf(image), true);
}

function iwpgKA(image) {
	iwpgSetExpanded(iwpgRowOf(image), false);
}

/* Writes the row's description, or a message, into the help pane. */
function iwpgHelp(grid, title, text, link) {
	var help = iwpgPart(grid, "iwpgDF");
	if (!help || !grid.helpShown) {
		return;
	}
	help.textContent = "";
	if (title) {
		var bold = document.createElement("b");
		bold.textContent = title;
		help.appendChild(bold);
		help.appendChild(document.createElement("br"));
	}
	var description = document.createElement("span");
	description.textContent = text || "";
	help.appendChild(description);
	if (link) {
		var anchor = document.createElement("a");
		anchor.href = link;
		anchor.target = "_blank";
		anchor.textContent = grid.container.getAttribute("data-iwpgur");
		help.appendChild(document.createTextNode(" "));
		help.appendChild(anchor);
	}
}

function iwpgSelect(row) {
	var grid = row.grid;
	if (grid.selected != row) {
		iwpgCloseEditor(grid, true);
		iwpgCloseDropdown(grid);
	}
	if (grid.selected) {
		grid.selected.tr.classList.remove(grid.prefix + "Selected");
	}
	grid.selected = row;
	row.tr.classList.add(grid.prefix + "Selected");
	if (!grid.editor) {
		iwpgFocus(grid);
	}
	iwpgHelp(grid, row.label, row.nameCell.getAttribute("data-iwpgqj"), row.nameCell.getAttribute("data-iwpglg"));
	var hook = iwpgHook(grid, "SelectionChange");
	if (hook) {
		hook(iwpgPath(row) || row.name, iwpgPostValue(row));
	}
}

function iwpgWT(nameCell) {
	var row = iwpgRowOf(nameCell);
	if (row) {
		iwpgSelect(row);
	}
}

/* Sets a row's value as an edit does: checked by the page, shown, marked changed, posted. */
function iwpgCommit(row, text, key) {
	var old = iwpgGetText(row.value);
	var oldKey = row.value.getAttribute("data-iwpgmz");
	if (text == old && (key == null || key == oldKey)) {
		return;
	}
	var path = iwpgPath(row);
	var value = key != null ? key : text;
	var validate = iwpgHook(row.grid, "PropertyValidate");
	var message = validate ? validate(path, value) : null;
	if (message) {
		iwpgHelp(row.grid, row.label, message, null);
		return;
	}
	iwpgShowValue(row, text, key);
	row.changed = true;
	row.value.removeAttribute("data-iwpgxx");
	iwpgMark(row.grid, row);
	var change = iwpgHook(row.grid, "PropertyChange");
	if (change) {
		change(path, value);
	}
}

function iwpgCloseEditor(grid, commit) {
	var editor = grid.editor;
	if (!editor) {
		return;
	}
	grid.editor = null;
	var row = editor.row;
	var text = editor.input.value;
	editor.input.remove();
	row.value.appendChild(document.createTextNode(editor.original));
	if (commit) {
		iwpgCommit(row, text, null);
	}
}

function iwpgEdit(row) {
	var grid = row.grid;
	if (row.value.hasAttribute("data-iwpgdq") || !grid.enabled || grid.editor) {
		return;
	}
	if (row.value.hasAttribute("data-iwpgya") || row.value.getAttribute("data-iwpggd") == "exclusive") {
		iwpgOpenList(row);
		return;
	}
	var original = iwpgGetText(row.value);
	while (row.value.lastChild && row.value.lastChild.nodeType == 3) {
		row.value.removeChild(row.value.lastChild);
	}
	var input = document.createElement("input");
	input.type = "text";
	input.className = grid.prefix + "Editor";
	input.value = original;
	row.value.appendChild(input);
	grid.editor = { row: row, input: input, original: original };
	input.addEventListener("keydown", function (event) {
		if (event.key == "Enter" || event.key == "Escape") {
			event.preventDefault();
			iwpgCloseEditor(grid, event.key == "Enter");
			iwpgFocus(grid);
		}
		event.stopPropagation();
	});
	input.addEventListener("blur", function () {
		if (grid.editor && grid.editor.input == input) {
			iwpgCloseEditor(grid, true);
		}
	});
	input.addEventListener("click", function (event) { event.stopPropagation(); });
	input.focus();
	input.select();
}

function iwpgHQ(valueCell) {
	var row = iwpgRowOf(valueCell);
	if (row && !(row.grid.editor && row.grid.editor.row == row)) {
		iwpgSelect(row);
		iwpgEdit(row);
	}
}

/* ---- the dropdown ---- */

function iwpgCloseDropdown(grid) {
	var dropdown = iwpgPart(grid, "iwpgAX");
	if (dropdown) {
		dropdown.style.display = "none";
	}
	grid.list = null;
}

function iwpgHighlight(grid, index) {
	var list = grid.list;
	if (!list || list.items.length == 0) {
		return;
	}
	index = Math.max(0, Math.min(list.items.length - 1, index));
	list.elements.forEach(function (element, i) {
		element.classList.toggle(grid.prefix + "Highlight", i == index);
	});
	list.index = index;
	if (list.elements[index].scrollIntoView) {
		list.elements[index].scrollIntoView({ block: "nearest" });
	}
}

function iwpgPick(grid, index) {
	var list = grid.list;
	iwpgCloseDropdown(grid);
	var item = list.items[index];
	iwpgCommit(list.row, item.text, item.key);
	iwpgFocus(grid);
}

function iwpgOpenList(row) {
	var grid = row.grid;
	var dropdown = iwpgPart(grid, "iwpgAX");
	var items = iwpgListItems(row);
	if (!dropdown || items.length == 0 || !grid.enabled) {
		return;
	}
	iwpgCloseEditor(grid, true);
	dropdown.textContent = "";
	var elements = [];
	var current = row.value.getAttribute("data-iwpgmz");
	var text = iwpgGetText(row.value);
	var index = 0;
	items.forEach(function (item, i) {
		var element = document.createElement("div");
		element.className = grid.prefix + "Item";
		if (row.value.hasAttribute("data-iwpgok")) {
			var image = document.createElement("img");
			image.className = grid.prefix + "Image";
			image.alt = "";
			image.src = item.key || "data:image/gif;base64,R0lGODlhAQABAIAAAAAAAAAAACH5BAEBAAAALAAAAAABAAEAAAICRAEAOw==";
			element.appendChild(image);
		} else if (row.value.hasAttribute("data-iwpggg") || row.value.querySelector("." + grid.prefix + "Color")) {
			var swatch = document.createElement("span");
			swatch.className = grid.prefix + "Color";
			swatch.style.backgroundColor = iwpgCssColor(item.key != null ? item.key : item.text);
			element.appendChild(swatch);
		}
		element.appendChild(document.createTextNode(item.text));
		element.addEventListener("mousedown", function (event) { event.preventDefault(); });
		element.addEventListener("click", function () { iwpgPick(grid, i); });
		dropdown.appendChild(element);
		elements.push(element);
		if (item.key != null ? item.key == current : item.text == text) {
			index = i;
		}
	});
	var cell = row.value.getBoundingClientRect();
	dropdown.style.position = "absolute";
	dropdown.style.left = (cell.left + window.scrollX) + "px";
	dropdown.style.top = (cell.bottom + window.scrollY) + "px";
	dropdown.style.minWidth = (cell.width + row.icon.getBoundingClientRect().width) + "px";
	dropdown.style.display = "block";
	grid.list = { row: row, items: items, elements: elements, index: index };
	iwpgHighlight(grid, index);
	dropdown.focus({ preventScroll: true });
}

function iwpgListKey(grid, event) {
	var list = grid.list;
	if (event.key == "ArrowDown") {
		iwpgHighlight(grid, list.index + 1);
	} else if (event.key == "ArrowUp") {
		iwpgHighlight(grid, list.index - 1);
	} else if (event.key == "Enter") {
		iwpgPick(grid, list.index);
	} else if (event.key == "Escape") {
		iwpgCloseDropdown(grid);
		iwpgFocus(grid);
	} else {
		return false;
	}
	event.preventDefault();
	return true;
}

/* The icon cell: the row's dropdown, or the page's picker. */
function iwpgMS(iconCell) {
	var row = iwpgRowOf(iconCell);
	if (!row || row.value.hasAttribute("data-iwpgdq")) {
		return;
	}
	iwpgSelect(row);
	var picker = iwpgHook(row.grid, "PickerClick");
	if (row.value.hasAttribute("data-iwpggd")) {
		if (picker) {
			picker(iwpgPath(row), iwpgPostValue(row));
		}
	} else if (row.value.hasAttribute("data-iwpgfj")) {
		iwpgOpenList(row);
	}
}

/* ---- keys and scrolling ---- */

function iwpgVisibleRows(grid) {
	return grid.rows.filter(function (row) { return row.tr.style.display != "none"; });
}

function iwpgPP(holder, event) {
	var grid = iwpgGridOf(holder);
	if (!grid) {
		return;
	}
	if (grid.list && iwpgListKey(grid, event)) {
		return;
	}
	var row = grid.selected;
	var visible = iwpgVisibleRows(grid);
	var index = visible.indexOf(row);
	if (event.key == "ArrowDown" || event.key == "ArrowUp") {
		var next = visible[Math.max(0, Math.min(visible.length - 1, index + (event.key == "ArrowDown" ? 1 : -1)))];
		if (next) {
			iwpgSelect(next);
		}
	} else if (event.key == "ArrowRight" && row) {
		iwpgSetExpanded(row, true);
	} else if (event.key == "ArrowLeft" && row) {
		if (row.expanded) {
			iwpgSetExpanded(row, false);
		} else if (row.parent) {
			iwpgSelect(row.parent);
		}
	} else if (event.key == "Enter" && row) {
		iwpgEdit(row);
	} else if (event.key == "Escape") {
		iwpgCloseEditor(grid, false);
		iwpgCloseDropdown(grid);
	} else {
		return;
	}
	event.preventDefault();
}

/* The container scrolled: the dropdown, placed on the page, no longer fits its row. */
function iwpgWK() {
	for (var id in iwpgGrids) {
		iwpgCloseDropdown(iwpgGrids[id]);
	}
}

/* ---- posting ---- */

function iwpgUpdates(grid) {
	var updates = {};
	if (grid.container.getAttribute("data-iwpgjn") == "true") {
		return updates;
	}
	var all = grid.container.getAttribute("data-iwpgrs") == "true";
	grid.rows.forEach(function (row) {
		if (row.isCategory || row.children.length > 0 || row.value.hasAttribute("data-iwpgdq") || !(all || row.changed)) {
			return;
		}
		var node = updates;
		var names = iwpgPath(row).split(".");
		for (var i = 0; i < names.length - 1; i++) {
			node = node[names[i]] = node[names[i]] || {};
		}
		node[names[names.length - 1]] = escape(iwpgPostValue(row));
	});
	return updates;
}

function iwpgExpandState(grid) {
	var state = {};
	grid.rows.forEach(function (row) {
		if (!row.expanded) {
			return;
		}
		var names = [];
		for (var r = row; r; r = r.parent) {
			names.unshift(r.name);
		}
		var node = state;
		names.forEach(function (name) {
			node = node[name] = node[name] || {};
		});
		node.Expand = "Yes";
	});
	return state;
}

function iwpgSubmit(grid) {
	iwpgCloseEditor(grid, true);
	iwpgPart(grid, "iwpgZP").value = JSON.stringify(iwpgUpdates(grid));
	iwpgPart(grid, "iwpgTB").value = JSON.stringify(iwpgExpandState(grid));
	var state = iwpgPart(grid, "iwpgAF");
	if (!state.value) {
		state.value = "1";
	}
}

/* ---- starting a grid ---- */

function iwpgBuildRows(grid) {
	var rows = [];
	var stack = [];
	var table = iwpgPart(grid, "iwpgVK");
	Array.prototype.forEach.call(table.rows, function (tr) {
		var cells = tr.cells;
		var plus = cells[0].querySelector("[data-iwpgcg=plus]");
		var indent = parseInt(cells[0].style.textIndent, 10) || 0;
		var depth = Math.max(0, Math.round((indent - (plus ? 0 : 16)) / 16));
		var label = "";
		cells[0].childNodes.forEach(function (node) {
			if (node.nodeType == 3) {
				label += node.nodeValue;
			}
		});
		var row = {
			grid: grid, tr: tr, nameCell: cells[0], value: cells[1], icon: cells[2], label: label,
			name: cells[0].getAttribute("data-iwpgez") || label, depth: depth, children: [], changed: false,
			isCategory: cells[0].hasAttribute("data-iwpgux"), plus: plus,
			minus: cells[0].querySelector("[data-iwpgcg=minus]"), expanded: false
		};
		row.expanded = plus != null && plus.style.display == "none";
		stack.length = depth;
		row.parent = depth > 0 ? stack[depth - 1] || null : null;
		if (row.parent) {
			row.parent.children.push(row);
		}
		stack[depth] = row;
		rows.push(row);
	});
	return rows;
}

/* Script mode renders default values: the values and the expand state come from spans. */
function iwpgLoadSpans(grid) {
	var values = iwpgPart(grid, "iwpgHT");
	if (values) {
		var data = JSON.parse(values.textContent);
		grid.rows.forEach(function (row) {
			var node = data;
			iwpgPath(row).split(".").forEach(function (name) {
				node = node != null && typeof node == "object" ? node[name] : undefined;
			});
			if (typeof node != "string" || row.children.length > 0) {
				return;
			}
			var error = node.indexOf("{edesc}");
			if (error >= 0) {
				row.nameCell.setAttribute("data-iwpgqj", node.substring(error + 7));
				node = node.substring(0, error);
			}
			var match = iwpgKeyItem(row, node);
			iwpgShowValue(row, match ? match.text : node, match ? node : null);
		});
	}
	var expand = iwpgPart(grid, "iwpgLZ");
	if (expand) {
		var state = JSON.parse(expand.textContent);
		grid.rows.forEach(function (row) {
			var node = state;
			var names = [];
			for (var r = row; r; r = r.parent) {
				names.unshift(r.name);
			}
			names.forEach(function (name) {
				node = node ? node[name] : null;
			});
			row.expanded = !!(node && node.Expand == "Yes" && row.children.length > 0);
		});
	}
}

/* Defines {id}_SetValue(name, value), which sets a row's value as an edit does. */
function iwpgDefineSetValue(grid) {
	window[grid.id + "_SetValue"] = function (name, value) {
		var row = grid.rows.filter(function (r) { return !r.isCategory && iwpgPath(r) == name; })[0];
		if (!row) {
			return;
		}
		var match = iwpgKeyItem(row, value);
		iwpgCommit(row, match ? match.text : value, match ? value : null);
	};
}

/* Applies the control properties the server writes as JSON. */
function iwpgApplyProperties(grid) {
	var span = iwpgPart(grid, "iwpgTE");
	var p = span ? JSON.parse(span.textContent) : {};
	var style = grid.root.style;
	var font = p.Font || {};
	style.backgroundColor = p.BackColor || "";
	style.borderColor = p.BorderColor || "";
	style.borderStyle = p.BorderStyle && p.BorderStyle != "NotSet" ? p.BorderStyle.toLowerCase() : "";
	style.borderWidth = p.BorderWidth || "";
	style.color = p.ForeColor || "";
	style.fontFamily = font.Names || "";
	style.fontSize = font.Size || "";
	style.fontWeight = font.Bold ? "bold" : "";
	style.fontStyle = font.Italic ? "italic" : "";
	style.textDecoration = [font.Overline ? "overline" : "", font.Strikeout ? "line-through" : "", font.Underline ? "underline" : ""].join(" ").trim();
	grid.container.style.width = p.Width || "";
	grid.container.style.height = p.Height || "";
	grid.root.title = p.ToolTip || "";
	var holder = iwpgPart(grid, "iwpgQB");
	if (holder && p.AccessKey) {
		holder.accessKey = p.AccessKey;
	}
	grid.enabled = p.Enabled !== false;
}

function iwpgXY(id) {
	var root = document.getElementById(id);
	var container = iwpgPart({ id: id }, "iwpgXQ");
	if (!root || !container) {
		return;
	}
	var grid = { id: id, root: root, container: container, prefix: container.getAttribute("data-iwpgva"), selected: null, editor: null, list: null };
	iwpgGrids[id] = grid;
	grid.rows = iwpgBuildRows(grid);
	iwpgDefineSetValue(grid);
	iwpgLoadSpans(grid);
	iwpgApplyProperties(grid);
	iwpgPart(grid, "iwpgLT").style.display = "none";
	iwpgPart(grid, "iwpgVK").style.display = "";
	iwpgLayout(grid);
	var arrow = iwpgPart(grid, "iwpgYZ");
	var ellipsis = iwpgPart(grid, "iwpgAV");
	grid.rows.forEach(function (row) {
		var template = row.value.hasAttribute("data-iwpggd") ? ellipsis : row.value.hasAttribute("data-iwpgfj") ? arrow : null;
		if (template && template.firstElementChild) {
			row.icon.appendChild(template.firstElementChild.cloneNode(true));
		}
		iwpgMark(grid, row);
	});
	var help = iwpgPart(grid, "iwpgDF");
	grid.helpShown = help != null && parseInt(help.getAttribute("data-iwpgfx"), 10) > 0;
	if (grid.helpShown) {
		help.style.display = "block";
		help.style.height = (1.3 * parseInt(help.getAttribute("data-iwpgfx"), 10)) + "em";
		iwpgPart(grid, "iwpgVP").style.display = "block";
		var summary = iwpgPart(grid, "iwpgPN");
		if (summary) {
			help.innerHTML = summary.innerHTML;
		}
	}
	var dropdown = iwpgPart(grid, "iwpgAX");
	if (dropdown) {
		document.body.appendChild(dropdown);
		dropdown.addEventListener("keydown", function (event) {
			if (grid.list) {
				iwpgListKey(grid, event);
			}
		});
		dropdown.addEventListener("blur", function () { iwpgCloseDropdown(grid); });
	}
	var state = iwpgPart(grid, "iwpgAF");
	if (!state.value) {
		state.value = "1";
	}
	var form = root.closest("form");
	if (form) {
		form.addEventListener("submit", function () { iwpgSubmit(grid); });
	}
}
