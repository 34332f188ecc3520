namespace Norsarex.WebPropertyGrid.Core
{
   using System;

   /// <summary>
   /// Represents the method that will handle the OverrideUpdateError event of a PropertyGrid.
   /// </summary>
   /// <param name="sender">The source of the event.</param>
   /// <param name="e">An UpdateErrorEventArgs instance that contains the event data.</param>
   public delegate void OverrideUpdateErrorEventHandler(Object sender, UpdateErrorEventArgs e);
}
