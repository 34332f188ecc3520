namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Represents the rendering mode for the current object in the WebPropertyGrid instance.
   /// </summary>
   public enum RenderMode
   {
      /// <summary>
      /// The whole object is rendered in property/value pairs.
      /// </summary>
      Complete,
      /// <summary>
      /// Only the current object property values are sent or refreshed.
      /// </summary>
      ObjectValues,
      /// <summary>
      /// Special rendering mode used to send data to the client. It includes
      /// javascript code to incrementally update the web browser content.
      /// </summary>
      IncludeScript
   }
}
