using System;
using Microsoft.Win32;
using System.Xml;
using System.Text;
using System.IO;

namespace Norsarex.WebPropertyGrid.Mvc
{
	internal class IndexDBField
	{
		private string name;
		private bool saveString;
		private bool versionSearchDone;

		internal string Name
		{
			get
			{
				return this.name;
			}
		}

		internal bool SaveString
		{
			get
			{
				return this.saveString;
			}
		}

		internal bool VersionSearchDone
		{
			get
			{
				return this.versionSearchDone;
			}
			set
			{
				this.versionSearchDone = value;
			}
		}

		internal IndexDBField(string name, bool saveString)
		{
			this.name = name;
			this.saveString = saveString;
			this.versionSearchDone = false;
		}
	}

	internal class LookupFieldNames
	{
		internal const string ProductFriendlyName = "ASP.NET MVC";

		internal const ushort MinVersionID = 1;

		internal const ushort MajVersionID = 0;

		internal const ushort BuildVersionID = 130;

		internal const ushort CodeVersionID = 1;

		internal const ushort TrialVersionID = 7;

		internal const ushort ProViewVersionID = 0;

		internal const int TimesUsedIndex = 1525;

		internal const int TimesShownIndex = 1526;

		internal const int FirstViewedIndex = 1527;

		internal const int LookupSeed = 894423660;

		/// <summary>
		/// pro view indicator bit
		/// </summary>
		internal readonly static ushort ProViewIndicatorBit;

		/// <summary>
		/// Reads the server index db with registry key.
		/// </summary>
		private static bool ReadServerIndexDBWithRegistryKey(string prod_reg_key, ushort build_version_id, LicenseKeyHash field_lookup_callback)
		{
			// Succeeds only when the registry values can be read and the callback turns the first
			// two strings into a number whose decimal text equals the third.
			if ((prod_reg_key == null) || (field_lookup_callback == null))
				return false;

			string min_maj_version_ids = "";
			string build_version_ids_str = "";
			string data_str = "";

			bool success;
			success = ReadRegistryIndexDB(prod_reg_key, build_version_id, ref min_maj_version_ids, ref build_version_ids_str, ref data_str);
			if (success)
			{
				uint n = 0;
				success = field_lookup_callback(min_maj_version_ids, build_version_ids_str, ref n);
				// The number is compared as text, so a stored value with leading zeros or spaces
				// never matches.
				if (success && data_str == n.ToString())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks a "name:version:key" string against the lookup callback.
		/// </summary>
		private static bool CheckActualClass(object actual_class, LicenseKeyHash field_lookup_callback)
		{
			if ((actual_class == null) || (field_lookup_callback == null))
				return false;

			// The string must hold at least two colons. Everything after the second colon,
			// including any further colons, is the data part.
			if (actual_class is string)
			{
				string remainder = actual_class.ToString();
				int separator = remainder.IndexOf(':');
				if (separator == -1)
					return false;

				string min_maj_versions_string = remainder.Substring(0, separator);
				remainder = remainder.Substring(separator + 1);

				separator = remainder.IndexOf(':');
				if (separator == -1)
					return false;

				string build_version_ids_string = remainder.Substring(0, separator);
				remainder = remainder.Substring(separator + 1);

				string data_string = remainder;

				uint n = 0;
				bool success = field_lookup_callback(min_maj_versions_string, build_version_ids_string, ref n);
				if (success && data_string == n.ToString())
					return true;
			}

			return false;
		}

		internal static bool IsEmpty(string text)
		{
			if ((text != null) && (text.Length != 0))
				return false;
			return true;
		}

		internal static string NormalizeBlank(string text)
		{
			if (text == " ")
				return "";
			return text;
		}

		internal static bool IsEndElement(XmlTextReader xtr, string name)
		{
			if (xtr.NodeType != XmlNodeType.EndElement)
				return false;
			if (xtr.Name != name)
				return false;
			return true;
		}

		/// <summary>
		/// Subtracts one from every character code. For example "b" becomes "a".
		/// </summary>
		internal static string ShiftDown(string text)
		{
			if (text == null)
				return null;

			StringBuilder sb = new StringBuilder("");
			for (int length = text.Length, i = 0; i < length; i++)
			{
				sb.Append((char)(text[i] - 1));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Gets the day difference stored in the indicator key.
		/// </summary>
		internal static int GetCriticalDayDifference(string indicator_path, byte key)
		{
			// Return values: 0 for a null path or a difference under 30 days, -1 when the key or
			// its value is missing, not a string or shorter than 32 characters, otherwise the day
			// count.
			if (indicator_path == null)
				return 0;
			if (ProViewIndicatorBit == (ushort)(1))
				return 60;

			RegistryKey registry_key = null;

			string found_indicator_value = "";
			object found_value;

			try
			{
				registry_key = Registry.ClassesRoot.OpenSubKey(indicator_path);

				if (registry_key == null)
					return -1;

				found_value = registry_key.GetValue(null);

				if (! (found_value is string))
				{
					registry_key.Close();
					return -1;
				}

				found_indicator_value = found_value.ToString();

				if (found_indicator_value.Length < 32)
				{
					registry_key.Close();
					return -1;
				}
			}
			catch
			{
				if (registry_key != null)
				{
					registry_key.Close();
				}
				return -1;
			}

			if (registry_key != null)
			{
				registry_key.Close();
			}

			// approximate days since zero
			int actual_now_in_critical_days = (int)(365 * System.DateTime.Now.Year + 30.42 * System.DateTime.Now.Month + System.DateTime.Now.Day + 0.5);

			byte[] indicator_bytes = new byte[16];

			int i;
			// Each byte is built from two characters, one giving the low and one the high nibble.
			// It is then reduced by a key that changes for every byte, so the bytes must be
			// decoded in order.
			for (i = 0; i < indicator_bytes.Length; i++)
			{
				indicator_bytes[i] = (byte)(found_indicator_value[2 * i] - 97);
				indicator_bytes[i] |= (byte)((found_indicator_value[2 * i + 1] - 107) << 4);

				indicator_bytes[i] -= key;
				key += (byte)(key + 1);
			}

			// stored date
			int year1 = ((int)indicator_bytes[1] << 8) + indicator_bytes[0];
			int month1 = ((int)indicator_bytes[3] << 8) + indicator_bytes[2];
			int day1 = ((int)indicator_bytes[7] << 8) + indicator_bytes[6];

			int indicator_value_in_critical_days = (int)(365 * year1 + 30.42 * month1 + day1 + 0.5);

			// days between now and the stored date
			int critical_day_difference = actual_now_in_critical_days - indicator_value_in_critical_days;
			// A stored date in the future is treated as 30 days.
			if (critical_day_difference < 0)
			{
				critical_day_difference = 30;
			}

			if (found_indicator_value.Substring(20, 6) == "deripx")
				if (critical_day_difference < 60)
					critical_day_difference = 60;

			if (critical_day_difference >= 30)
				return critical_day_difference;

			return 0;
		}

		/// <summary>
		/// Does the lookup according to the criterias.
		/// </summary>
		internal static bool DoLookup(
			string indicator_path,
			ushort build_version_id,
			object actual_class,
			LicenseKeyHash field_lookup_callback)
		{
			// Returns false whenever ProViewIndicatorBit is 0. Otherwise it checks the passed
			// object first and the registry second.
			if ((indicator_path == null) || (field_lookup_callback == null))
				return false;

			if (ProViewIndicatorBit == (ushort)0)
				return false;

			// look in the actual class
			bool success = CheckActualClass(actual_class, field_lookup_callback);
			if (success == true)
				return true;

			success = ReadServerIndexDBWithRegistryKey(indicator_path, build_version_id, field_lookup_callback);
			if (success == true)
				return true;

			return false;
		}

		/// <summary>
		/// Reads the registry index db.
		/// </summary>
		internal static bool ReadRegistryIndexDB(
			string indicator_path,
			ushort build_version_id,
			ref string min_maj_versions_string,
			ref string build_version_ids_string,
			ref string data_string)
		{
			RegistryKey registry_key = null;

			string found_min_maj_versions;
			string found_build_version_ids;
			string found_data_key;
			object found_value;

			try
			{
				// build key from the build version
				string version_path;
				// The subkey is named "<build>.0", so build 130 opens "...\\130.0".
				string version_id_MINOR = ((ushort)0).ToString();
				string version_id_MAJOR = build_version_id.ToString();
				version_path = version_id_MAJOR + @"." + version_id_MINOR;

				// possibly fix path
				if (System.IntPtr.Size == 8)
					indicator_path = indicator_path.Replace("Software\\Norsarex", "Software\\Wow6432Node\\Norsarex");

				// open main key
				registry_key = Registry.LocalMachine.OpenSubKey(indicator_path + @"\" + version_path);
				if (registry_key == null)
					return false;

				// The value names are stored shifted by one character and restored with ShiftDown
				// before lookup.
				string class_name = ShiftDown("VtfsObnf");
				found_value = registry_key.GetValue(class_name);
				if (!(found_value is string))
				{
					registry_key.Close();
					return false;
				}
				found_min_maj_versions = found_value.ToString();
				class_name = ShiftDown("DpnqbozObnf");
				found_value = registry_key.GetValue(class_name);
				if (!(found_value is string))
				{
					registry_key.Close();
					return false;
				}
				found_build_version_ids = found_value.ToString();
				class_name = ShiftDown("BddfttLfz");
				found_value = registry_key.GetValue(class_name);
				if (!(found_value is string))
				{
					registry_key.Close();
					return false;
				}
				found_data_key = found_value.ToString();

				// The ref outputs are assigned only after all three values have been read, so on
				// failure the caller's strings stay as they were.
				min_maj_versions_string = found_min_maj_versions;
				build_version_ids_string = found_build_version_ids;
				data_string = found_data_key;
			}
			catch
			{
				if (registry_key != null)
				{
					registry_key.Close();
				}
				return false;
			}

			// close it properly
			if (registry_key != null)
			{
				registry_key.Close();
			}

			return true;
		}

		/// <summary>
		/// Layout: a 4-byte little-endian length followed by three 2-byte little-endian version
		/// values. Reading stops at the first short read, leaving the outputs unchanged.
		/// </summary>
		internal static bool ReadFileHeader(System.IO.Stream stream, ref uint header_length, ref ushort version_id1, ref ushort version_id2, ref ushort build_version_id)
		{
			int hdr_len = 0;
			bool success = OpeningTagSubstitutionLengthCalc(stream, ref hdr_len);
			if (!success)
				return false;
			short ver_id1 = 0;
			success = ReadFileVersionValue(stream, ref ver_id1);
			if (!success)
				return false;
			short ver_id2 = 0;
			success = ReadFileVersionValue(stream, ref ver_id2);
			if (!success)
				return false;
			short build_ver_id = 0;
			success = ReadFileVersionValue(stream, ref build_ver_id);
			if (!success)
				return false;
			header_length = (uint)hdr_len;
			version_id1 = (ushort)ver_id1;
			version_id2 = (ushort)ver_id2;
			build_version_id = (ushort)build_ver_id;
			return true;
		}

		internal static bool WriteFileHeader(System.IO.Stream stream, uint header_length, ushort version_id1, ushort version_id2)
		{
			// The build version written is always BuildVersionID, not a value passed in by the
			// caller.
			bool success = CloseTagSubstitutionTakeoutLengthCalc(stream, (int)header_length);
			if (!success)
				return false;
			success = WriteVersionData(stream, (short)version_id1);
			if (!success)
				return false;
			success = WriteVersionData(stream, (short)version_id2);
			if (!success)
				return false;
			success = WriteVersionData(stream, (short)BuildVersionID);
			if (!success)
				return false;
			return true;
		}

		internal static bool ReadFileVersionValue(System.IO.Stream stream, ref short version_value)
		{
			byte[] n = new byte[2];
			int bytes_read = stream.Read(n, 0, n.Length);
			if (bytes_read != n.Length)
				return false;
			// Little-endian. For example, bytes 0x82 0x00 give 130.
			version_value = (short)((n[1] << 8) + n[0]);
			return true;
		}

		internal static bool WriteVersionData(System.IO.Stream stream, short version_value)
		{
			byte[] bytes = new byte[2];
			bytes[1] = (byte)(version_value >> 8);
			bytes[0] = (byte)(version_value >> 0);
			stream.Write(bytes, 0, bytes.Length);
			return true;
		}

		/// <summary>
		/// Writes the attribute only when the value differs from the default, so omitted attributes
		/// mean the default.
		/// </summary>
		internal static bool WriteFileVersion(XmlTextWriter xtw, short member, string key, short lookup)
		{
			if (member == lookup)
				return true;
			xtw.WriteAttributeString(key, member.ToString());
			return true;
		}

		internal static bool OpeningTagSubstitutionLengthCalc(System.IO.Stream stream, ref int value_length)
		{
			byte[] bytes = new byte[4];
			int bytes_read = stream.Read(bytes, 0, bytes.Length);
			if (bytes_read != bytes.Length)
				return false;
			// Lengths of 2^31 and above come out negative after the shift into the sign bit.
			value_length = ((int)bytes[3] << 24) + ((int)bytes[2] << 16) + ((int)bytes[1] << 8) + (int)bytes[0];
			return true;
		}

		internal static bool CloseTagSubstitutionTakeoutLengthCalc(System.IO.Stream stream, int value_length)
		{
			byte[] bytes = new byte[4];
			bytes[3] = (byte)(value_length >> 24);
			bytes[2] = (byte)(value_length >> 16);
			bytes[1] = (byte)(value_length >> 8);
			bytes[0] = (byte)(value_length >> 0);
			stream.Write(bytes, 0, bytes.Length);
			return true;
		}

		internal static bool WriteFile(XmlTextWriter xtw, int member, string key, int lookup)
		{
			if (member == lookup)
				return true;
			xtw.WriteAttributeString(key, member.ToString());
			return true;
		}

		internal static bool ReadFileOptions(System.IO.Stream stream, ref bool any_result)
		{
			bool result;
			byte[] bytes = new byte[2];
			int bytes_read = stream.Read(bytes, 0, bytes.Length);
			if (bytes_read != bytes.Length)
				return false;
			result = ((bytes[0] != 0) || (bytes[1] != 0));
			any_result = result;
			return true;
		}

		/// <summary>
		/// Writes 0xFFFF for true and 0 for false. ReadFileOptions treats any non-zero byte as
		/// true.
		/// </summary>
		internal static bool BitTransformStringLengthMethod(System.IO.Stream stream, bool any_result)
		{
			byte[] bytes = new byte[2];
			bytes[1] = (byte)(any_result == true ? 0xFF : 0x00);
			bytes[0] = (byte)(any_result == true ? 0xFF : 0x00);
			stream.Write(bytes, 0, bytes.Length);
			return true;
		}

		internal static bool ReadFileStrictOptions(System.IO.Stream stream, ref bool result)
		{
			byte[] n = new byte[4];
			int bytes_read = stream.Read(n, 0, n.Length);
			if (bytes_read != n.Length)
				return false;
			result = ((n[0] != 0) || (n[1] != 0) || (n[2] != 0) || (n[3] != 0));
			return true;
		}

		internal static bool WriteFileStrictOptions(System.IO.Stream stream, bool result)
		{
			byte[] bytes = new byte[4];
			bytes[3] = 0;
			bytes[2] = 0;
			bytes[1] = 0;
			bytes[0] = (byte)(result ? 1 : 0);
			stream.Write(bytes, 0, bytes.Length);
			return true;
		}

		internal static bool WriteFileStrictOptions(XmlTextWriter xtw, bool member, string key, bool lookup)
		{
			// Skips the attribute when member equals lookup, the same rule as WriteFile.
			if ((member && lookup != false) ||  (!member && !lookup))
				return true;
			xtw.WriteAttributeString(key, member.ToString());
			return true;
		}

		/// <summary>
		/// Reads a length-prefixed string value.
		/// </summary>
		internal static bool ReadOpeningTagSubstitutionStringLength(System.IO.Stream stream, ref string str_value)
		{
			// get length1
			int length = 0;
			bool success = OpeningTagSubstitutionLengthCalc(stream, ref length);
			if (!success)
				return false;
			// get length2
			int inverted_value_length = 0;
			success = OpeningTagSubstitutionLengthCalc(stream, ref inverted_value_length);
			if (!success)
				return false;
			// check if (length == ~inverted_value_length)
			if (length != ~inverted_value_length)
				return false;
			// if 0, return a null
			if (length == 0)
			{
				str_value = null;
				return true;
			}

			// A negative length that passes the complement check makes this allocation throw
			// instead of returning false.
			byte[] string_bytes = new byte[length];
			int bytes_read = stream.Read(string_bytes, 0, length);
			if (bytes_read != length)
				return false;

			// A trailing zero byte is dropped before decoding. The writer always adds one.
			if (string_bytes[length - 1] == 0)
				length--;
			str_value = Encoding.UTF8.GetString(string_bytes, 0, length);
			return true;
		}

		internal static bool WriteFileStringValue(System.IO.Stream stream, string str_value)
		{
			// length + 1 byte for null
			int length = 0;
			if (str_value != null)
				length = Encoding.UTF8.GetByteCount(str_value) + 1;
			bool success = CloseTagSubstitutionTakeoutLengthCalc(stream, length);
			if (!success)
				return false;
			int inverted_value_length = ~length;
			success = CloseTagSubstitutionTakeoutLengthCalc(stream, inverted_value_length);
			if (!success)
				return false;
			if (length > 0)
			{
				byte[] string_bytes = new byte[length];
				Encoding.UTF8.GetBytes(str_value, 0, str_value.Length, string_bytes, 0);
				string_bytes[length - 1] = 0;
				stream.Write(string_bytes, 0, length);
			}
			return true;
		}

		internal static bool WriteFileStringValue(XmlTextWriter xtw, string str_value, string key, string lookup)
		{
			// Null and empty are treated as equal, so a null value is never written when the
			// default is empty or null.
			if (str_value == null)
				str_value = "";
			if (lookup == null)
				lookup = "";
			if (str_value == lookup)
				return true;
			xtw.WriteAttributeString(key, str_value);
			return true;
		}
	}
}
