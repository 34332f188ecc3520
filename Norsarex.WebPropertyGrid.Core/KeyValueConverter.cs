namespace Norsarex.WebPropertyGrid.Core
{
   using System.ComponentModel;
   using System.Runtime.InteropServices;

   /// <summary>
   /// String converter offering an exclusive list of standard values, each of the form
   /// "[key]text": the grid shows the text and posts the key.
   /// </summary>
   [ComVisible(false)]
   public class KeyValueConverter : StringConverter
   {
      /// <summary>
      /// Both overrides return true, which makes the list exclusive: editors offer only the
      /// standard values and no free text.
      /// </summary>
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      /// <summary>
      /// The standard values themselves come from a derived converter, because none are supplied
      /// here.
      /// </summary>
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         return true;
      }
   }

   /// <summary>
   /// Converter for image values: the key of each item is the image's URL.
   /// </summary>
   [ComVisible(false)]
   public class ImageValueConverter : KeyValueConverter
   {
   }

   /// <summary>
   /// Converter for colour values: the key of each item is the colour.
   /// </summary>
   [ComVisible(false)]
   public class ColorValueConverter : KeyValueConverter
   {
   }
}
