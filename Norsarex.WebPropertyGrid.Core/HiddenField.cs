namespace Norsarex.WebPropertyGrid.Core
{
   using Microsoft.AspNetCore.Http;

   /// <summary>
   /// Hidden form field that carries a value between requests.
   /// </summary>
   internal class HiddenField
   {
      private string _id;
      private string _value;
      private bool _isScriptValue;

      /// <summary>
      /// Gets or sets the value of the field.
      /// </summary>
      internal string Value
      {
         get { return this._value; } //Value
         set { this._value = value; } //Value
      }

      /// <summary>
      /// Gets or sets whether the value is a script expression, written without encoding.
      /// </summary>
      internal bool IsScriptValue
      {
         get { return this._isScriptValue; } //IsScriptValue
         set { this._isScriptValue = value; } //IsScriptValue
      }

      /// <summary>
      /// The id serves as both the name and the id attribute, so Load finds the field under the
      /// same key it was rendered with.
      /// </summary>
      internal HiddenField(string id)
      {
         this._id = id;
         this._value = "";
      } //HiddenField

      /// <summary>
      /// Reads the value from the posted form. A field that was not posted gives null, which
      /// replaces the initial empty string.
      /// </summary>
      internal void Load(IFormCollection form)
      {
         this._value = form[this._id];
      } //Load

      /// <summary>
      /// Writes the hidden input element. A script value is written with the writer's script
      /// escape turned off, then turned back on; any other value is HTML-encoded once here.
      /// </summary>
      internal void Render(HtmlWriter writer)
      {
         writer.Write("<input type=\"hidden\" name=\"");
         writer.Write(this._id);
         writer.Write("\" id=\"");
         writer.Write(this._id);
         writer.Write("\" value=\"");
         if (this._isScriptValue)
         {
            writer.SetScriptEscape(false);
            writer.Write(this._value);
            writer.SetScriptEscape(true);
         }
         else
         {
            string encoded = HtmlText.Encode(this._value);
            writer.Write(encoded);
         }
         writer.Write("\" />");
      } //Render
   }
}
