/*
 * Tracks whether a license key is accepted and builds a version banner from that state.
 * SetLicenseKey stores the key, then ValidateLicense passes it to LookupFieldNames.DoLookup with a
 * key path, a number and one hash method, trying up to four such sets until one succeeds. Each
 * hash method folds the UTF-8 bytes of a name, then of a company, into a code. GetVersionInfo
 * combines isLicensed with LookupFieldNames.ProViewIndicatorBit to choose its state label.
 */
using System;
namespace Norsarex.WebPropertyGrid.Mvc
{
	internal class LicenseManager
	{
		private string licenseKey;
		/// <summary>
		/// Set only by ValidateLicense. Once it is true, ValidateLicense returns at once, so a
		/// later SetLicenseKey call cannot clear it.
		/// </summary>
		private bool isLicensed;
		internal string GetVersionInfo(bool asHtmlComment)
		{
			string licenseState;
			// The state label depends on LookupFieldNames.ProViewIndicatorBit first. When it is zero, that label wins even
			// if the key is valid.
			if (LookupFieldNames.ProViewIndicatorBit == 0)
			{
				licenseState = LookupFieldNames.ShiftDown("Fwbmvbujpo");
			}
			else if (!this.isLicensed)
			{
				licenseState = LookupFieldNames.ShiftDown("Op!Mjdfotf");
			}
			else
			{
				licenseState = LookupFieldNames.ShiftDown("Mjdfotfe");
			}
			string platformVersion = "MVC 4";
			string bitness = "32";
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the banner reports
			// the bitness of the running process.
			if (System.IntPtr.Size == 8)
			{
				bitness = "64";
			}
			string result;
			if (asHtmlComment)
			{
				result = string.Format("<!-- Norsarex WebPropertyGrid for {0} -->\r\n<!-- Version {1}.{2} - Build {3} ({4}) -->\r\n<!-- Designed for ASP.NET {5} ({6}-bit) -->", new object[]
				{
					"ASP.NET MVC",
					1,
					0,
					130,
					licenseState,
					platformVersion,
					bitness
				});
			}
			else
			{
				result = string.Format("Norsarex WebPropertyGrid for {0}\r\nVersion {1}.{2} - Build {3} ({4})\r\nDesigned for ASP.NET {5} ({6}-bit)\r\nCopyright (c) 2000-2024 Norsarex, Inc.", new object[]
				{
					"ASP.NET MVC",
					1,
					0,
					130,
					licenseState,
					platformVersion,
					bitness
				});
			}
			return result;
		}
		internal string GetLicenseKey()
		{
			return this.licenseKey;
		}
		internal void SetLicenseKey(string key)
		{
			this.licenseKey = key;
			this.ValidateLicense();
		}
		internal bool IsLicensed()
		{
			return this.isLicensed;
		}
		/// <summary>
		/// Returns false and leaves code untouched for a null name or company, or for a name under
		/// 3 UTF-8 bytes. Otherwise every name byte, then every company byte, multiplies the hash
		/// by a factor chosen by the byte's parity and XORs a constant into it.
		/// </summary>
		internal bool ComputeKeyHashA(string name, string company, ref uint code)
		{
			if (name == null || company == null)
			{
				return false;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			// This counts bytes, not characters, so one non-ASCII letter can supply several of the
			// required 3.
			int length = bytes.Length;
			if (length < 3)
			{
				return false;
			}
			int hash = 525169288;
			for (int i = 0; i < length; i++)
			{
				byte value = bytes[i];
				// For example, 'a' (97) is odd and multiplies the hash by 53+97=150, while 'b'
				// (98) is even and multiplies it by 143-98=45.
				if (value % 2 != 0)
				{
					hash *= 53 + (int)value;
					hash ^= 1059264871;
				}
				else
				{
					hash *= 143 - (int)value;
					hash ^= 763942038;
				}
				if (hash % 2 != 0)
				{
					hash += 61;
				}
			}
			bytes = System.Text.Encoding.UTF8.GetBytes(company);
			length = bytes.Length;
			for (int j = 0; j < length; j++)
			{
				byte value2 = bytes[j];
				if (value2 % 2 != 0)
				{
					hash *= 153 + (int)value2;
					hash ^= 781295474;
				}
				else
				{
					hash *= 25 + (int)value2;
					hash ^= 662792891;
				}
				if (hash % 2 != 0)
				{
					hash += 107;
				}
			}
			// The mask clears the sign bit, keeping code within 0..2147483647; a final hash of -1
			// becomes 2147483647.
			code = (uint)((long)hash & 2147483647L);
			return true;
		}
		/// <summary>
		/// Same steps and failure rules as ComputeKeyHashA, with its own seed, factors, XOR
		/// constants and adds.
		/// </summary>
		internal bool ComputeKeyHashB(string name, string company, ref uint code)
		{
			if (name == null || company == null)
			{
				return false;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			int length = bytes.Length;
			if (length < 3)
			{
				return false;
			}
			int hash = 1375122682;
			for (int i = 0; i < length; i++)
			{
				byte value = bytes[i];
				if (value % 2 != 0)
				{
					hash *= 199 + (int)value;
					hash ^= 640283208;
				}
				else
				{
					hash *= 209 - (int)value;
					hash ^= 866729983;
				}
				if (hash % 2 != 0)
				{
					hash += 163;
				}
			}
			bytes = System.Text.Encoding.UTF8.GetBytes(company);
			length = bytes.Length;
			for (int j = 0; j < length; j++)
			{
				byte value2 = bytes[j];
				if (value2 % 2 != 0)
				{
					hash *= 89 + (int)value2;
					hash ^= 1523736462;
				}
				else
				{
					hash *= 149 + (int)value2;
					hash ^= 1173232044;
				}
				if (hash % 2 != 0)
				{
					hash += 209;
				}
			}
			code = (uint)((long)hash & 2147483647L);
			return true;
		}
		internal bool ComputeKeyHashBOffset(string name, string company, ref uint code)
		{
			bool success = this.ComputeKeyHashB(name, company, ref code);
			if (!success)
			{
				return false;
			}
			// ComputeKeyHashB yields at most 2147483647, so the sum lies between 2045429412 and
			// 4192913059 and stays within uint.
			code += 2045429412u;
			return true;
		}
		/// <summary>
		/// Repeats ComputeKeyHashA, then adds 68250292 to the int before the sign-bit mask. Unlike
		/// the other offset methods, the added amount is therefore masked too.
		/// </summary>
		internal bool ComputeKeyHashAOffset(string name, string company, ref uint code)
		{
			if (name == null || company == null)
			{
				return false;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			int length = bytes.Length;
			if (length < 3)
			{
				return false;
			}
			int hash = 525169288;
			for (int i = 0; i < length; i++)
			{
				byte value = bytes[i];
				if (value % 2 != 0)
				{
					hash *= 53 + (int)value;
					hash ^= 1059264871;
				}
				else
				{
					hash *= 143 - (int)value;
					hash ^= 763942038;
				}
				if (hash % 2 != 0)
				{
					hash += 61;
				}
			}
			bytes = System.Text.Encoding.UTF8.GetBytes(company);
			length = bytes.Length;
			for (int j = 0; j < length; j++)
			{
				byte value2 = bytes[j];
				if (value2 % 2 != 0)
				{
					hash *= 153 + (int)value2;
					hash ^= 781295474;
				}
				else
				{
					hash *= 25 + (int)value2;
					hash ^= 662792891;
				}
				if (hash % 2 != 0)
				{
					hash += 107;
				}
			}
			hash += 68250292;
			code = (uint)((long)hash & 2147483647L);
			return true;
		}
		/// <summary>
		/// Works in uint and reads each byte as sbyte, so bytes above 127 turn negative. For
		/// example, byte 200 becomes -56, which is even, so it multiplies the hash by 213+56=269.
		/// The result is not masked and may use all 32 bits.
		/// </summary>
		internal static bool ComputeKeyHashC(string name, string company, ref uint code)
		{
			if (name == null || company == null)
			{
				return false;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			int length = bytes.Length;
			if (length < 3)
			{
				return false;
			}
			uint hash = 3754916599u;
			for (int i = 0; i < length; i++)
			{
				sbyte value = (sbyte)bytes[i];
				if (value % 2 != 0)
				{
					hash *= (uint)(77 + (int)value);
					hash ^= 2988926459u;
				}
				else
				{
					hash *= (uint)(213 - (int)value);
					hash ^= 1793902994u;
				}
				// Here the small add follows an even result, the reverse of A and B.
				if (hash % 2u == 0u)
				{
					hash += 21u;
				}
			}
			bytes = System.Text.Encoding.UTF8.GetBytes(company);
			length = bytes.Length;
			for (int j = 0; j < length; j++)
			{
				sbyte value2 = (sbyte)bytes[j];
				if (value2 % 2 != 0)
				{
					hash *= (uint)(93 + (int)value2);
					hash ^= 1995602982u;
				}
				else
				{
					hash *= (uint)(197 + (int)value2);
					hash ^= 3094462318u;
				}
				if (hash % 2u == 0u)
				{
					hash += 61u;
				}
			}
			code = hash;
			return true;
		}
		internal bool ComputeKeyHashCOffset(string name, string company, ref uint code)
		{
			bool success = LicenseManager.ComputeKeyHashC(name, company, ref code);
			if (!success)
			{
				return false;
			}
			code += 685825604u;
			return true;
		}
		/// <summary>
		/// Tries the four lookups in a fixed order and stops at the first success. The second runs
		/// only if the first failed, the third only if the first two failed, and the fourth only if
		/// all three failed.
		/// </summary>
		internal void ValidateLicense()
		{
			// An earlier success is kept without another lookup, even if licenseKey has changed
			// since then.
			if (this.isLicensed)
			{
				return;
			}
			string keyPath = LookupFieldNames.ShiftDown("Tpguxbsf]Dpbmftzt]XfcQspqfsuzHsje/NWD");
			LicenseKeyHash hashFunction = new LicenseKeyHash(this.ComputeKeyHashCOffset);
			this.isLicensed = LookupFieldNames.DoLookup(keyPath, 1, this.licenseKey, hashFunction);
			if (!this.isLicensed)
			{
				keyPath = LookupFieldNames.ShiftDown("Tpguxbsf]Dpbmftzt]VJFohjoft/NWD");
				hashFunction = new LicenseKeyHash(this.ComputeKeyHashBOffset);
				this.isLicensed = LookupFieldNames.DoLookup(keyPath, 7, this.licenseKey, hashFunction);
			}
			if (!this.isLicensed)
			{
				keyPath = LookupFieldNames.ShiftDown("Tpguxbsf]Dpbmftzt]VJFohjoft/Dpnqmfuf");
				hashFunction = new LicenseKeyHash(this.ComputeKeyHashA);
				this.isLicensed = LookupFieldNames.DoLookup(keyPath, 7, this.licenseKey, hashFunction);
			}
			if (this.isLicensed)
			{
				return;
			}
			keyPath = LookupFieldNames.ShiftDown("Tpguxbsf]Dpbmftzt]XQHDpnqmfuf");
			hashFunction = new LicenseKeyHash(this.ComputeKeyHashAOffset);
			this.isLicensed = LookupFieldNames.DoLookup(keyPath, 1, this.licenseKey, hashFunction);
		}
	}
}
