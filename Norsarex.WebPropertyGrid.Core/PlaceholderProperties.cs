namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Supplies the two property descriptors the grid builds its own rows from: OxED8 for category
   /// rows and OxB52 for the notice row. Both are read-only.
   /// </summary>
   internal class PlaceholderProperties
   {
      public string OxED8
      {
         get { return ""; } //OxED8
      }

      public string OxB52
      {
         get { return ""; } //OxB52
      }
   }
}
