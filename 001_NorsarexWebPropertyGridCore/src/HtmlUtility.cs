namespace Norsarex.WebPropertyGrid.Core
{
   using System.Text;

   internal static class HtmlUtility
   {
      /// <summary>
      /// Escapes only &amp;, &lt;, &gt; and the double quote; the single quote passes through, so
      /// output should be placed in double-quoted attributes or element text. Null gives null.
      /// </summary>
      internal static string HtmlEncode(string text)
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
         // further to "<", which makes this the inverse of HtmlEncode.
         string decoded = text.Replace("&gt;", ">").Replace("&lt;", "<").Replace("&quot;", "\"").Replace("&amp;", "&");
         return decoded;
      }
   }
}
