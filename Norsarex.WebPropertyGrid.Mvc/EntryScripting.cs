using System.Drawing;
using System.Globalization;
using System.Text;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// Writes one JSON object, member by member, for the client script to read with JSON.parse.
	/// </summary>
	internal class EntryScripting
	{
		private StringBuilder members;
		private int depth;

		/// <summary> the depth is the object's nesting level: 0 for a top-level object </summary>
		internal EntryScripting(int depth)
		{
			this.members = new StringBuilder();
			this.depth = depth;
		}

		internal EntryScripting CreateChild()
		{
			return new EntryScripting(this.depth + 1);
		}

		private void AddMember(string name, string json)
		{
			if (this.members.Length > 0)
				this.members.Append(",");
			this.members.Append(Quote(name));
			this.members.Append(":");
			this.members.Append(json);
		}

		internal void AddString(string name, string value)
		{
			this.AddMember(name, Quote(value ?? ""));
		}

		/// <summary> left out when the value equals the default, null counting as empty </summary>
		internal void AddString(string name, string value, string defaultValue)
		{
			if ((value ?? "") != (defaultValue ?? ""))
				this.AddString(name, value);
		}

		internal void AddBoolean(string name, bool value)
		{
			this.AddMember(name, value ? "true" : "false");
		}

		internal void AddBoolean(string name, bool value, bool defaultValue)
		{
			if (value != defaultValue)
				this.AddBoolean(name, value);
		}

		internal void AddNumeric(string name, int value)
		{
			this.AddMember(name, value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary> the colour as HTML text; an empty colour is left out </summary>
		internal void AddColor(string name, Color color)
		{
			if (!color.IsEmpty)
				this.AddString(name, ColorTranslator.ToHtml(color));
		}

		/// <summary> adds a child object; an empty one is left out </summary>
		internal void AddObject(string name, EntryScripting child)
		{
			if (child.members.Length > 0)
				this.AddMember(name, child.GetText());
		}

		internal string GetText()
		{
			return "{" + this.members.ToString() + "}";
		}

		/// <summary> a JSON string literal of the text, quotes included </summary>
		private static string Quote(string text)
		{
			StringBuilder result = new StringBuilder("\"");
			foreach (char c in text)
			{
				if (c == '"' || c == '\\')
					result.Append('\\').Append(c);
				else if (c < ' ')
					result.AppendFormat("\\u{0:x4}", (int)c);
				else
					result.Append(c);
			}
			result.Append("\"");
			return result.ToString();
		}
	}
}
