namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Represents the update mode for the properties of an object instance.
   /// </summary>
   public enum UpdateMode
   {
      /// <summary>
      /// No update mode has been specified.
      /// </summary>
      None,
      /// <summary>
      /// Only the properties changed are updated when the user requests
      /// the object instance to be updated.
      /// </summary>
      ChangedProperties,
      /// <summary>
      /// All the properties of the object instance are updated when the user
      /// requests to update the object instance.
      /// </summary>
      AllProperties
   }
}
