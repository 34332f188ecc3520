namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Contains the structure path of a control.
   /// </summary>
   internal class ControlInfo
   {
      /// <summary>
      /// Set once in the constructor and read-only afterwards.
      /// </summary>
      private string _structurePath;

      internal string StructurePath
      {
         get { return this._structurePath; } //StructurePath
      }

      internal ControlInfo(string structurePath)
      {
         this._structurePath = structurePath;
      } //ControlInfo
   }
}
