using System.Globalization;
using System.Text;

namespace Norsarex.WebPropertyGrid.Mvc
{
	internal static class StringUtilities
	{
		/// <summary>
		/// Escapes only &amp;, &lt;, &gt; and the double quote; the single quote passes through, so
		/// output should be placed in double-quoted attributes or element text. Null gives null.
		/// </summary>
		internal static string HtmlEncode(string text)
		{
			if (text == null)
				return null;
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				switch (c)
				{
					case '&':
						sb.Append("&amp;");
						break;
					case '<':
						sb.Append("&lt;");
						break;
					case '>':
						sb.Append("&gt;");
						break;
					case '"':
						sb.Append("&quot;");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Undoes JavaScript's escape(): "%XX" gives the character with that code and "%uXXXX" the
		/// UTF-16 unit with that code. A '%' not followed by enough hex digits is kept as it is.
		/// </summary>
		internal static string UnixUnescape(string text)
		{
			StringBuilder sb = new StringBuilder(text.Length);
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{
				char c = text[i];
				int code;
				if (c == '%' && i + 5 < length && text[i + 1] == 'u' && int.TryParse(text.Substring(i + 2, 4), NumberStyles.AllowHexSpecifier, null, out code))
				{
					sb.Append((char)code);
					i += 5;
				}
				else if (c == '%' && i + 2 < length && int.TryParse(text.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier, null, out code))
				{
					sb.Append((char)code);
					i += 2;
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
