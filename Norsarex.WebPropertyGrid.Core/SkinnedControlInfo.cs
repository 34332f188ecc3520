namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Contains information about which control and skin to use.
   /// </summary>
   internal class SkinnedControlInfo : ControlInfo
   {
      private string _skin;

      /// <summary>
      /// Gets the skin name of the control.
      /// </summary>
      /// <remarks>
      /// The <see cref="Skin"/> property gets the skin name of the control.
      /// </remarks>
      internal string Skin
      {
         get { return this._skin; } //Skin
      }

      /// <summary>
      /// Creates an instance of the SkinnedControlInfo class.
      /// </summary>
      /// <param name="structurePath">Name of the control for the user control.</param>
      /// <param name="skin">Name of the skin for the user control.</param>
      /// <remarks>
      /// The <see cref="SkinnedControlInfo"/> class constructor.
      /// </remarks>
      internal SkinnedControlInfo(string structurePath, string skin) : base(structurePath)
      {
         this._skin = skin;
      } //SkinnedControlInfo
   }
}
