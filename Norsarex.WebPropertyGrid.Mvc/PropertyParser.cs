using System.IO;
using System.Text;
using System.Collections.Generic;


namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// Reads a flat or nested set of quoted key/value pairs into dictionaries. Values stay strings
	/// and nested objects become dictionaries.
	/// </summary>
	internal static class PropertyParser
	{
		/// <summary>
		/// Returns true when a string value or the opening brace of a sub-object was consumed. In
		/// the brace case, value stays null and the caller takes that null as the signal to
		/// recurse.
		/// </summary>
		private static bool ParseProperty(StringReader input, out string key, out string value)
		{
			bool foundTerminator = false;	// true when a value or the start of a sub-object was found

			// The mode only moves forward. Characters outside quotes in modes 0, 2 and 3 are
			// skipped, so spaces and commas between pairs are ignored.
			int mode = 0;									// 0 - find start of key, 1 - find end of key, 2 - find colon, 3 - find start of value, 4 - find end of string value
			int last = -1;

			// initialize results
			key = null;
			value = null;

			StringBuilder sb = new StringBuilder();

			for ( ; ; )
			{
				int code = input.Read();
				
				if (code == -1)												// end of input data
					break;

				if (mode == 0)												// look for start of key
				{
					// A closing brace is only seen here, before a key starts. Breaking leaves
					// foundTerminator false, which ends the current object level.
					if (code == '"')
					{
						mode++;
					}
					else if (code == '}')									// found end of object
					{
						break;
					}

				}
				else if (mode == 1) 										// look for end of key
				{
					if (code == '"')
					{
						key = sb.ToString();	

						sb = new StringBuilder();
						mode++;
					}
					else
					{
						sb.Append( (char)code);
					}

				}
				else if (mode == 2)											// look for colon
				{
					if (code == ':')
					{
						mode++;
					}

				}
				else if (mode == 3)											// look for start of value
				{
					if (code == '"')
					{
						mode++;
					}
					else if (code == '{')	// start of a sub-object
					{
						foundTerminator = true;
						break;
					}

				}
				else if (mode == 4)										// look for end of value string
				{
					if (code == '"' && last != '\\')
					{
						value = sb.ToString();
						value = StringUtilities.UnixUnescape(value);
						sb = new StringBuilder();
						foundTerminator = true;
						break;
					}
					else if (last == '\\' && code == '\\')
					{
						last = -1;
						continue;
					}
					else if (code == '"')						// escaped quote replaces its backslash
					{
						sb[sb.Length - 1] = '"';
					}
					else
					{
						sb.Append( (char)code);
					}

				}

				last = code;
			}	// forever

			return foundTerminator;
		}


		/// <summary>
		/// Sub-objects share the same reader, so after recursion returns on the inner closing
		/// brace, parsing continues at the outer level. End of input at any depth also ends every
		/// level.
		/// </summary>
		private static void ParseProperties(StringReader input, Dictionary<string, object> destination)
		{
			for (; ; )
			{
				string key;
				string value;

				// parse next property
				bool foundTerminator = ParseProperty(input, out key, out value);

				// no more properties
				if (!foundTerminator)
					return;

				// sub-object found: its opening brace was already consumed
				if (value == null)
				{
					Dictionary<string, object> subObject = new Dictionary<string, object>();
					// A repeated key overwrites the earlier entry, for sub-objects as well as
					// strings.
					destination[key] = subObject;

					// recurse into sub-properties
					ParseProperties(input, subObject);
				}
				else
				{
					destination[key] = value;
				}
			}
		}

		// parse javascript properties object
		internal static Dictionary<string, object> ParsePropertiesObject(string dataString)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();

			StringReader input = new StringReader(dataString);
		
			// find start of javascript properties object
			for ( ; ; )
			{
				int code = input.Read();
				
				if (code == -1)								// end of input
					break;
				
				// Any text before the first opening brace is skipped. Input with no brace yields
				// an empty dictionary.
				if (code != '{')
					continue;

				// yes, found start
				ParseProperties(input, result);
				break;
			}

			return result;
		}
	}
}
