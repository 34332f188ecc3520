/*
 * Gives the property grid a fixed list of named web colors as the standard values of a color
 * property. The list is held in one static array and wrapped in a StandardValuesCollection on
 * request. The converter reports that standard values are supported and that the list is
 * exclusive, so a value must come from this list. Parsing and formatting of the entries are left
 * to the ColorValueConverter base class.
 */
using System.ComponentModel;
using Norsarex.WebPropertyGrid.Core;

namespace Samples.Converters
{
    public class WebColorConverter : ColorValueConverter
    {
        /// <summary>
        /// Each entry puts a hex color code in square brackets in front of a display name, for
        /// example "[#ff0000]Red". The first entry, "[]None", has empty brackets. Some codes repeat
        /// under different names: Aqua and Cyan share #00ffff, and Magenta and Fuchsia share
        /// #ff00ff. Entries with the same code therefore differ only by name. Editing the array
        /// changes every property that uses this converter.
        /// </summary>
        private static readonly string[] Values =
        {
            "[]None",
            "[#000000]Black",
            "[#696969]DimGray",
            "[#808080]Gray",
            "[#a9a9a9]DarkGray",
            "[#c0c0c0]Silver",
            "[#d3d3d3]LightGrey",
            "[#dcdcdc]Gainsboro",
            "[#f5f5f5]WhiteSmoke",
            "[#ffffff]White",
            "[#bc8f8f]RosyBrown",
            "[#cd5c5c]IndianRed",
            "[#a52a2a]Brown",
            "[#b22222]Firebrick",
            "[#f08080]LightCoral",
            "[#800000]Maroon",
            "[#8b0000]DarkRed",
            "[#ff0000]Red",
            "[#fffafa]Snow",
            "[#ffe4e1]MistyRose",
            "[#fa8072]Salmon",
            "[#ff6347]Tomato",
            "[#e9967a]DarkSalmon",
            "[#ff7f50]Coral",
            "[#ff4500]OrangeRed",
            "[#ffa07a]LightSalmon",
            "[#a0522d]Sienna",
            "[#fff5ee]SeaShell",
            "[#d2691e]Chocolate",
            "[#8b4513]SaddleBrown",
            "[#f4a460]SandyBrown",
            "[#ffdab9]PeachPuff",
            "[#cd853f]Peru",
            "[#faf0e6]Linen",
            "[#ffe4c4]Bisque",
            "[#ff8c00]DarkOrange",
            "[#deb887]BurlyWood",
            "[#d2b48c]Tan",
            "[#faebd7]AntiqueWhite",
            "[#ffdead]NavajoWhite",
            "[#ffebcd]BlanchedAlmond",
            "[#ffefd5]PapayaWhip",
            "[#ffe4b5]Moccasin",
            "[#ffa500]Orange",
            "[#f5deb3]Wheat",
            "[#fdf5e6]OldLace",
            "[#fffaf0]FloralWhite",
            "[#b8860b]DarkGoldenrod",
            "[#daa520]Goldenrod",
            "[#fff8dc]Cornsilk",
            "[#ffd700]Gold",
            "[#f0e68c]Khaki",
            "[#fffacd]LemonChiffon",
            "[#eee8aa]PaleGoldenrod",
            "[#bdb76b]DarkKhaki",
            "[#f5f5dc]Beige",
            "[#fafad2]LightGoldenrodYellow",
            "[#808000]Olive",
            "[#ffff00]Yellow",
            "[#ffffe0]LightYellow",
            "[#fffff0]Ivory",
            "[#6b8e23]OliveDrab",
            "[#9acd32]YellowGreen",
            "[#556b2f]DarkOliveGreen",
            "[#adff2f]GreenYellow",
            "[#7fff00]Chartreuse",
            "[#7cfc00]LawnGreen",
            "[#8fbc8b]DarkSeaGreen",
            "[#228b22]ForestGreen",
            "[#32cd32]LimeGreen",
            "[#90ee90]LightGreen",
            "[#98fb98]PaleGreen",
            "[#006400]DarkGreen",
            "[#008000]Green",
            "[#00ff00]Lime",
            "[#f0fff0]Honeydew",
            "[#2e8b57]SeaGreen",
            "[#3cb371]MediumSeaGreen",
            "[#00ff7f]SpringGreen",
            "[#f5fffa]MintCream",
            "[#00fa9a]MediumSpringGreen",
            "[#66cdaa]MediumAquamarine",
            "[#7fffd4]Aquamarine",
            "[#40e0d0]Turquoise",
            "[#20b2aa]LightSeaGreen",
            "[#48d1cc]MediumTurquoise",
            "[#2f4f4f]DarkSlateGray",
            "[#afeeee]PaleTurquoise",
            "[#008080]Teal",
            "[#008b8b]DarkCyan",
            "[#00ffff]Aqua",
            "[#00ffff]Cyan",
            "[#e0ffff]LightCyan",
            "[#f0ffff]Azure",
            "[#00ced1]DarkTurquoise",
            "[#5f9ea0]CadetBlue",
            "[#b0e0e6]PowderBlue",
            "[#add8e6]LightBlue",
            "[#00bfff]DeepSkyBlue",
            "[#87ceeb]SkyBlue",
            "[#87cefa]LightSkyBlue",
            "[#4682b4]SteelBlue",
            "[#f0f8ff]AliceBlue",
            "[#1e90ff]DodgerBlue",
            "[#708090]SlateGray",
            "[#778899]LightSlateGray",
            "[#b0c4de]LightSteelBlue",
            "[#6495ed]CornflowerBlue",
            "[#4169e1]RoyalBlue",
            "[#191970]MidnightBlue",
            "[#e6e6fa]Lavender",
            "[#000080]Navy",
            "[#00008b]DarkBlue",
            "[#0000cd]MediumBlue",
            "[#0000ff]Blue",
            "[#f8f8ff]GhostWhite",
            "[#6a5acd]SlateBlue",
            "[#483d8b]DarkSlateBlue",
            "[#7b68ee]MediumSlateBlue",
            "[#9370db]MediumPurple",
            "[#8a2be2]BlueViolet",
            "[#4b0082]Indigo",
            "[#9932cc]DarkOrchid",
            "[#9400d3]DarkViolet",
            "[#ba55d3]MediumOrchid",
            "[#d8bfd8]Thistle",
            "[#dda0dd]Plum",
            "[#ee82ee]Violet",
            "[#800080]Purple",
            "[#8b008b]DarkMagenta",
            "[#ff00ff]Magenta",
            "[#ff00ff]Fuchsia",
            "[#da70d6]Orchid",
            "[#c71585]MediumVioletRed",
            "[#ff1493]DeepPink",
            "[#ff69b4]HotPink",
            "[#fff0f5]LavenderBlush",
            "[#db7093]PaleVioletRed",
            "[#dc143c]Crimson",
            "[#ffc0cb]Pink",
            "[#ffb6c1]LightPink"
        };

        /// <summary>
        /// The context argument is ignored, so every property using this converter gets the same
        /// list, whatever object it belongs to.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A new collection is created on each call, around the shared static array.
            return new StandardValuesCollection(Values);
        }

        /// <summary>
        /// Returning true tells the type-descriptor machinery that GetStandardValues has a list to
        /// offer, which grid editors can show as a dropdown.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning true makes the list exclusive: under standard TypeConverter rules, only these
        /// entries are valid values and free text outside them is not offered.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
