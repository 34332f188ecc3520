using System;
using System.Globalization;
using System.Text;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// Collects the markup (or, in script mode, the script) the grid renders. With escaping on,
	/// text is written as the inside of a double-quoted JavaScript string.
	/// </summary>
	internal class EntryBuilder
	{
		private StringBuilder result;
		private IFormatProvider provider;
		private bool escaping;

		/// <summary>
		/// A null result starts a new buffer; a null provider formats numbers with the invariant
		/// culture.
		/// </summary>
		internal EntryBuilder(StringBuilder result, IFormatProvider provider)
		{
			this.result = result ?? new StringBuilder();
			this.provider = provider ?? CultureInfo.InvariantCulture;
			this.escaping = false;
		}

		internal void SetEscaping(bool escaping)
		{
			this.escaping = escaping;
		}

		/// <summary>
		/// With escaping on, backslash, double quote, carriage return and line feed are written as
		/// their JavaScript escapes. Null writes nothing.
		/// </summary>
		internal void Append(string text)
		{
			if (text == null)
				return;
			if (!this.escaping)
			{
				this.result.Append(text);
				return;
			}
			foreach (char c in text)
			{
				switch (c)
				{
					case '\\':
						this.result.Append("\\\\");
						break;
					case '"':
						this.result.Append("\\\"");
						break;
					case '\r':
						this.result.Append("\\r");
						break;
					case '\n':
						this.result.Append("\\n");
						break;
					default:
						this.result.Append(c);
						break;
				}
			}
		}

		internal void AppendNumber(int number)
		{
			this.Append(number.ToString(this.provider));
		}

		/// <summary> writes "true" or "false" in lower case </summary>
		internal void AppendBoolean(bool value)
		{
			this.Append(value ? "true" : "false");
		}

		internal string GetResult()
		{
			return this.result.ToString();
		}
	}
}
