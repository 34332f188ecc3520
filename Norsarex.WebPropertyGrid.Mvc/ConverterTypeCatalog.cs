using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// lookup keys, display names and colours for the grid's converters and standard values
	/// </summary>
	internal static class ConverterTypeCatalog
	{
		private static Dictionary<string, string> SystemColorMap;

		internal const string HiddenStyleAttribute = " style=\"display:none;\"";

		internal const string CommaToken = "{comma}";

		internal const string EditorDescriptionToken = "{edesc}";

		static ConverterTypeCatalog()
		{
			SystemColorMap = new Dictionary<string, string>();
			SystemColorMap["ActiveBorder"] = "#d4d0c8";
			SystemColorMap["ActiveCaption"] = "#fffbf0";
			SystemColorMap["ActiveCaptionText"] = "#0e1010";
			SystemColorMap["AppWorkspace"] = "#808080";
			SystemColorMap["ButtonFace"] = "#e0dfe3";
			SystemColorMap["ButtonHighlight"] = "#ffffff";
			SystemColorMap["ButtonShadow"] = "#9d9da1";
			SystemColorMap["Control"] = "#e0dfe3";
			SystemColorMap["ControlDark"] = "#9d9da1";
			SystemColorMap["ControlDarkDark"] = "#716f64";
			SystemColorMap["ControlLight"] = "#f1efe2";
			SystemColorMap["ControlLightLight"] = "#ffffff";
			SystemColorMap["ControlText"] = "#000000";
			SystemColorMap["Desktop"] = "#000000";
			SystemColorMap["GradientActiveCaption"] = "#c8c8c8";
			SystemColorMap["GradientInactiveCaption"] = "#eeeff7";
			SystemColorMap["GrayText"] = "#aca899";
			SystemColorMap["Highlight"] = "#804040";
			SystemColorMap["HighlightText"] = "#ffffff";
			SystemColorMap["HotTrack"] = "#648bcb";
			SystemColorMap["InactiveBorder"] = "#d4d0c8";
			SystemColorMap["InactiveCaption"] = "#ffffff";
			SystemColorMap["InactiveCaptionText"] = "#a2a1a1";
			SystemColorMap["Info"] = "#ffffe1";
			SystemColorMap["InfoText"] = "#000000";
			SystemColorMap["Menu"] = "#ffffff";
			SystemColorMap["MenuBar"] = "#e0e2eb";
			SystemColorMap["MenuHighlight"] = "#804040";
			SystemColorMap["MenuText"] = "#000000";
			SystemColorMap["ScrollBar"] = "#d4d0c8";
			SystemColorMap["Window"] = "#ffffff";
			SystemColorMap["WindowFrame"] = "#000000";
			SystemColorMap["WindowText"] = "#000000";
		}

		internal static string PackageString(string name)
		{
			if (name == "ID")
			{
				name = "(ID)";
			}
			return name;
		}

		internal static int ParseIntOrZero(string text)
		{
			// Text that is not a whole number gives 0; null text throws before parsing.
			if (!int.TryParse(text.Trim(), out var result))
			{
				result = 0;
			}
			return result;
		}

		internal static string GetHtmlForColorName(string color)
		{
			string resolved = null;
			if (!string.IsNullOrEmpty(color) && !SystemColorMap.TryGetValue(color, out resolved) && char.IsDigit(color[0]))
			{
				// Only a value that is not a known system colour name and starts with a digit reaches
				// here; anything without exactly three comma-separated parts falls through and is
				// returned unchanged.
				string[] array = color.Split(',');
				if (array.Length == 3)
				{
					// A part that does not parse becomes 0, so "255,x,10" gives "#ff000a".
					int value = ParseIntOrZero(array[0]);
					int value2 = ParseIntOrZero(array[1]);
					int value3 = ParseIntOrZero(array[2]);
					// Each part is written as at least two hex digits, so "255,128,0" gives "#ff8000";
					// a part above 255 gives more digits and a negative one gives eight.
					resolved = $"#{value:x2}{value2:x2}{value3:x2}";
				}
			}
			// Unmapped names, hex codes, null and empty input are all passed through as given.
			if (resolved == null)
			{
				resolved = color;
			}
			return resolved;
		}

		internal static bool IsSystemColorName(string color)
		{
			// Lookup is case-sensitive, and a null color throws.
			return SystemColorMap.ContainsKey(color);
		}

		internal static Type GetLookupType(Type propertyType, TypeConverter converter)
		{
			Type result = propertyType;
			// A StringConverter is used as the editor key in place of the property type.
			if (converter is StringConverter)
			{
				result = converter.GetType();
			}
			return result;
		}

		internal static string GetIdForType(string prefix, Type type)
		{
			// Dots become underscores, so System.Drawing.Color with prefix "ed" gives
			// "ed_System_Drawing_Color".
			string arg = type.FullName.Replace(".", "_");
			return $"{prefix}_{arg}";
		}
	}
}
