namespace Norsarex.WebPropertyGrid.Core
{
   using System;
   using System.Globalization;
   using System.Text;

   /// <summary>
   /// Collects the markup (or, in script mode, the script) the grid renders. With script escape
   /// on, text is written as the inside of a double-quoted JavaScript string.
   /// </summary>
   internal class HtmlWriter
   {
      private StringBuilder _output;
      private IFormatProvider _provider;
      private bool _scriptEscape;

      /// <summary>
      /// A null output starts a new buffer; a null provider formats numbers with the invariant
      /// culture.
      /// </summary>
      internal HtmlWriter(StringBuilder output, IFormatProvider provider)
      {
         this._output = output ?? new StringBuilder();
         this._provider = provider ?? CultureInfo.InvariantCulture;
         this._scriptEscape = false;
      } //HtmlWriter

      internal void SetScriptEscape(bool scriptEscape)
      {
         this._scriptEscape = scriptEscape;
      } //SetScriptEscape

      /// <summary>
      /// With script escape on, backslash, double quote, carriage return and line feed are
      /// written as their JavaScript escapes. Null writes nothing.
      /// </summary>
      internal void Write(string text)
      {
         if (text == null)
         {
            return;
         }
         if (!this._scriptEscape)
         {
            this._output.Append(text);
            return;
         }
         foreach (char character in text)
         {
            switch (character)
            {
               case '\\':
                  this._output.Append("\\\\");
                  break;
               case '"':
                  this._output.Append("\\\"");
                  break;
               case '\r':
                  this._output.Append("\\r");
                  break;
               case '\n':
                  this._output.Append("\\n");
                  break;
               default:
                  this._output.Append(character);
                  break;
            }
         }
      } //Write

      internal void WriteNumber(int number)
      {
         this.Write(number.ToString(this._provider));
      } //WriteNumber

      /// <summary>
      /// Writes "true" or "false" in lower case, as script and data attributes read them.
      /// </summary>
      internal void WriteBool(bool value)
      {
         this.Write(value ? "true" : "false");
      } //WriteBool

      internal string GetOutput()
      {
         return this._output.ToString();
      } //GetOutput
   }
}
