namespace Norsarex.WebPropertyGrid.Core
{
   using System;

   /// <summary>
   /// Provides data for PropertyDescriptor update error event.
   /// </summary>
   public class UpdateErrorEventArgs : PropertyEventArgs
   {
      private Exception _exception;

      /// <summary>
      /// Gets or sets the exception on the property.
      /// </summary>
      /// <remarks>
      /// The <see cref="Exception"/> property gets or sets the exception on the property.
      /// </remarks>
      public Exception Exception
      {
         get
         {
            return this._exception;
         } //Exception

         set
         {
            this._exception = value;
         } //Exception
      }

      /// <summary>
      /// Creates an instance of the UpdateErrorEventArgs class.
      /// </summary>
      /// <param name="objectType">Class Type for this property.</param>
      /// <param name="name">Name of the Property</param>
      /// <param name="exception">Exception raised while updating the property.</param>
      internal UpdateErrorEventArgs(Type objectType, string name, Exception exception)
      {
         this.type = objectType;
         this.name = name;
         // Exception has a public setter, so a handler can replace or clear the error it was
         // given.
         this._exception = exception;
      } //UpdateErrorEventArgs
   }
}
