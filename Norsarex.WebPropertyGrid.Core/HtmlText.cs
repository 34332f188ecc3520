namespace Norsarex.WebPropertyGrid.Core
{
   using System.Text;

   internal static class HtmlText
   {
      /// <summary>
      /// Escapes only &amp;, &lt;, &gt; and the double quote; the single quote passes through, so
      /// output should be placed in double-quoted attributes or element text. Null gives null.
      /// </summary>
      internal static string Encode(string text)
      {
         if (text == null)
         {
            return null;
         }
         StringBuilder builder = new StringBuilder("");
         int length = text.Length;
         for (int index = 0; index < length; index++)
         {
            char character = text[index];
            switch (character)
            {
               case '&':
                  builder.Append("&amp;");
                  break;
               case '<':
                  builder.Append("&lt;");
                  break;
               case '>':
                  builder.Append("&gt;");
                  break;
               case '"':
                  builder.Append("&quot;");
                  break;
               default:
                  builder.Append(character);
                  break;
            }
         }
         return builder.ToString();
      }

      internal static string HtmlDecode(string text)
      {
         if (text == null)
         {
            return null;
         }
         // "&amp;" is replaced last so that text such as "&amp;lt;" decodes to "&lt;" and not
         // further to "<", which makes this the inverse of Encode.
         return text.Replace("&gt;", ">").Replace("&lt;", "<").Replace("&quot;", "\"").Replace("&amp;", "&");
      }

      /// <summary>
      /// Undoes JavaScript's escape(): "%XX" gives the character with that code and "%uXXXX" the
      /// UTF-16 unit with that code. A '%' not followed by enough hex digits is kept as it is.
      /// </summary>
      internal static string UnixUnescape(string text)
      {
         StringBuilder builder = new StringBuilder(text.Length);
         int length = text.Length;
         for (int index = 0; index < length; index++)
         {
            char character = text[index];
            int code;
            if (character == '%' && index + 5 < length && text[index + 1] == 'u' && int.TryParse(text.Substring(index + 2, 4), System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
            {
               builder.Append((char)code);
               index += 5;
            }
            else if (character == '%' && index + 2 < length && int.TryParse(text.Substring(index + 1, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
            {
               builder.Append((char)code);
               index += 2;
            }
            else
            {
               builder.Append(character);
            }
         }
         return builder.ToString();
      }
   }
}
