namespace Norsarex.WebPropertyGrid.Core
{
   using System.IO;
   using System.Text;
   using System.Collections.Generic;

   /// <summary>
   /// Reads a flat or nested set of quoted key/value pairs into dictionaries. Values stay strings
   /// and nested objects become dictionaries.
   /// </summary>
   internal static class JsonParser
   {
      /// <summary>
      /// Returns true when a string value or the opening brace of a sub-object was consumed. In
      /// the brace case, value stays null and the caller takes that null as the signal to
      /// recurse.
      /// </summary>
      private static bool ParseProperty(StringReader input, out string key, out string value)
      {
         bool foundTerminator = false;
         // The mode only moves forward: 0 finds the start of the key, 1 its end, 2 the colon, 3 the
         // start of the value, 4 the end of a string value. Characters outside quotes in modes 0,
         // 2 and 3 are skipped, so spaces and commas between pairs are ignored.
         int mode = 0;
         int last = -1;
         key = null;
         value = null;
         StringBuilder text = new StringBuilder();
         for (; ; )
         {
            int code = input.Read();
            if (code == -1)
            {
               break;
            }
            if (mode == 0)
            {
               // A closing brace is only seen here, before a key starts. Breaking leaves
               // foundTerminator false, which ends the current object level.
               if (code == '"')
               {
                  mode++;
               }
               else if (code == '}')
               {
                  break;
               }
            }
            else if (mode == 1)
            {
               if (code == '"')
               {
                  key = text.ToString();
                  text = new StringBuilder();
                  mode++;
               }
               else
               {
                  text.Append((char)code);
               }
            }
            else if (mode == 2)
            {
               if (code == ':')
               {
                  mode++;
               }
            }
            else if (mode == 3)
            {
               if (code == '"')
               {
                  mode++;
               }
               else if (code == '{')
               {
                  foundTerminator = true;
                  break;
               }
            }
            else if (mode == 4)
            {
               if (code == '"' && last != '\\')
               {
                  value = HtmlText.UnixUnescape(text.ToString());
                  foundTerminator = true;
                  break;
               }
               else if (last == '\\' && code == '\\')
               {
                  last = -1;
                  continue;
               }
               else if (code == '"')
               {
                  // An escaped quote replaces its backslash.
                  text[text.Length - 1] = '"';
               }
               else
               {
                  text.Append((char)code);
               }
            }
            last = code;
         }
         return foundTerminator;
      } //ParseProperty

      /// <summary>
      /// Sub-objects share the same reader, so after recursion returns on the inner closing
      /// brace, parsing continues at the outer level. End of input at any depth also ends every
      /// level. A repeated key overwrites the earlier entry.
      /// </summary>
      private static void ParseProperties(StringReader input, Dictionary<string, object> destination)
      {
         for (; ; )
         {
            string key;
            string value;
            if (!ParseProperty(input, out key, out value))
            {
               return;
            }
            if (value == null)
            {
               Dictionary<string, object> subObject = new Dictionary<string, object>();
               destination[key] = subObject;
               ParseProperties(input, subObject);
            }
            else
            {
               destination[key] = value;
            }
         }
      } //ParseProperties

      /// <summary>
      /// Parses the object the client script posts. Any text before the first opening brace is
      /// skipped; input with no brace yields an empty dictionary.
      /// </summary>
      internal static Dictionary<string, object> Parse(string dataString)
      {
         Dictionary<string, object> result = new Dictionary<string, object>();
         StringReader input = new StringReader(dataString);
         for (; ; )
         {
            int code = input.Read();
            if (code == -1)
            {
               break;
            }
            if (code != '{')
            {
               continue;
            }
            ParseProperties(input, result);
            break;
         }
         return result;
      } //Parse
   }
}
