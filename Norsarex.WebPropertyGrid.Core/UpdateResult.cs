namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// The posted text of a property update that succeeded.
   /// </summary>
   internal class UpdateResult
   {
      private string _value;

      internal string Value
      {
         get { return this._value; } //Value
      }

      internal UpdateResult(string value)
      {
         this._value = value;
      } //UpdateResult
   }

   /// <summary>
   /// The posted text of a property update that failed, with the error's message.
   /// </summary>
   internal class UpdateError : UpdateResult
   {
      private string _message;

      internal string Message
      {
         get { return this._message; } //Message
      }

      internal UpdateError(string value, string message) : base(value)
      {
         this._message = message;
      } //UpdateError
   }
}
