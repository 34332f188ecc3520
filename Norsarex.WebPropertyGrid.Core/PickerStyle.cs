namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Represents the picker style mode for the ComboBox control.
   /// </summary>
   public enum PickerStyle
   {
      /// <summary>
      /// There are no pickable values. Only the edit box is displayed.
      /// </summary>
      None        = 0,
      /// <summary>
      /// Pickable values are in a drop-down list. Only the edit box is displayed.
      /// </summary>
      Editable    = 1,
      /// <summary>
      /// Edit box is hidden in a drop-down list.
      /// </summary>
      Exclusive   = 2
   }
}
