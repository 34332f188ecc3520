using System.Collections.Specialized;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// hidden form field that carries a value between requests
	/// </summary>
	internal class FormField
	{
		private string id;
		private string value;
		private bool passedThrough;

		/// <summary> value of the field </summary>
		internal string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		/// <summary> if set, the value is written without encoding </summary>
		internal bool PassedThrough
		{
			get
			{
				return this.passedThrough;
			}
			set
			{
				this.passedThrough = value;
			}
		}

		/// <summary>
		/// The id serves as both the name and the id attribute, so LoadPostData finds the field
		/// under the same key it was rendered with.
		/// </summary>
		internal FormField(string id)
		{
			this.id = id;
			this.value = "";
		}

		/// <summary> reads the value from the posted form </summary>
		internal void LoadPostData(NameValueCollection form)
		{
			// If the field was not posted, the indexer returns null, which replaces the initial
			// empty string.
			this.value = form[this.id];
		}

		/// <summary> writes the hidden input element </summary>
		internal void Assemble(EntryBuilder output)
		{
			output.Append("<input type=\"hidden\" name=\"");
			output.Append(this.id);
			output.Append("\" id=\"");
			output.Append(this.id);
			output.Append("\" value=\"");
			// Raw values are written with the output's encoding turned off, then turned back on.
			// The caller must make sure the value cannot break out of the quoted attribute.
			if (this.passedThrough)
			{
				output.SetEscaping(false);
				output.Append(this.value);
				output.SetEscaping(true);
			}
			else
			{
				// Encoded once here. The output's own encoding is assumed not to encode the value
				// a second time.
				string encoded = StringUtilities.HtmlEncode(this.value);
				output.Append(encoded);
			}
			output.Append("\" />");
		}
	}
}
