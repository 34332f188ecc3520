namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// The standard values of one list type, joined by commas, as the client's dropdown reads
   /// them.
   /// </summary>
   internal class StandardValueList
   {
      private string _values;
      private bool _hasCommas;
      private bool _isUsed;

      /// <summary>
      /// Gets the items joined by commas; a comma inside an item is written "{comma}".
      /// </summary>
      internal string Values
      {
         get { return this._values; } //Values
      }

      /// <summary>
      /// Gets whether an item held a comma that was written "{comma}".
      /// </summary>
      internal bool HasCommas
      {
         get { return this._hasCommas; } //HasCommas
      }

      /// <summary>
      /// Gets or sets whether a rendered row uses the list, so that it is written out.
      /// </summary>
      internal bool IsUsed
      {
         get { return this._isUsed; } //IsUsed
         set { this._isUsed = value; } //IsUsed
      }

      internal StandardValueList(string values, bool hasCommas)
      {
         this._values = values;
         this._hasCommas = hasCommas;
         this._isUsed = false;
      } //StandardValueList
   }
}
