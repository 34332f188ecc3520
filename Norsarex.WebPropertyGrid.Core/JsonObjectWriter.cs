namespace Norsarex.WebPropertyGrid.Core
{
   using System.Drawing;
   using System.Globalization;
   using System.Text;
   using System.Text.Json;

   /// <summary>
   /// Writes one JSON object, member by member, for the client script to read with JSON.parse.
   /// </summary>
   internal class JsonObjectWriter
   {
      private StringBuilder _members;
      private int _depth;

      /// <summary>
      /// The depth is the object's nesting level: 0 for a top-level object.
      /// </summary>
      internal JsonObjectWriter(int depth)
      {
         this._members = new StringBuilder();
         this._depth = depth;
      } //JsonObjectWriter

      internal JsonObjectWriter CreateChild()
      {
         return new JsonObjectWriter(this._depth + 1);
      } //CreateChild

      private void AddMember(string name, string json)
      {
         if (this._members.Length > 0)
         {
            this._members.Append(",");
         }
         this._members.Append(Quote(name));
         this._members.Append(":");
         this._members.Append(json);
      } //AddMember

      internal void Add(string name, string value)
      {
         this.AddMember(name, Quote(value ?? ""));
      } //Add

      /// <summary>
      /// Left out when the value equals the default, null counting as empty.
      /// </summary>
      internal void Add(string name, string value, string defaultValue)
      {
         if ((value ?? "") != (defaultValue ?? ""))
         {
            this.Add(name, value);
         }
      } //Add

      internal void AddBool(string name, bool value)
      {
         this.AddMember(name, value ? "true" : "false");
      } //AddBool

      internal void AddBool(string name, bool value, bool defaultValue)
      {
         if (value != defaultValue)
         {
            this.AddBool(name, value);
         }
      } //AddBool

      internal void AddInt(string name, int value)
      {
         this.AddMember(name, value.ToString(CultureInfo.InvariantCulture));
      } //AddInt

      /// <summary>
      /// Writes the colour as HTML text ("#ff0000", "Red"); an empty colour is left out.
      /// </summary>
      internal void AddColor(string name, Color color)
      {
         if (!color.IsEmpty)
         {
            this.Add(name, ColorTranslator.ToHtml(color));
         }
      } //AddColor

      /// <summary>
      /// Adds a child object; an empty one is left out.
      /// </summary>
      internal void AddObject(string name, JsonObjectWriter child)
      {
         if (child._members.Length > 0)
         {
            this.AddMember(name, child.Render());
         }
      } //AddObject

      internal string Render()
      {
         return "{" + this._members.ToString() + "}";
      } //Render

      /// <summary>
      /// A JSON string literal of the text, quotes included.
      /// </summary>
      private static string Quote(string text)
      {
         return JsonSerializer.Serialize(text);
      } //Quote
   }
}
