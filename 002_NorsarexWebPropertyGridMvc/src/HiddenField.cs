using System.Collections.Specialized;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// hidden form field that carries a value between requests
	/// </summary>
	internal class HiddenField
	{
		private string id;
		private string value;
		private bool isRaw;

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
		internal bool IsRaw
		{
			get
			{
				return this.isRaw;
			}
			set
			{
				this.isRaw = value;
			}
		}

		/// <summary>
		/// The id serves as both the name and the id attribute, so LoadPostData finds the field
		/// under the same key it was rendered with.
		/// </summary>
		internal HiddenField(string id)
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
		internal void Render(HtmlOutput output)
		{
			output.Write("<input type=\"hidden\" name=\"");
			output.Write(this.id);
			output.Write("\" id=\"");
			output.Write(this.id);
			output.Write("\" value=\"");
			// Raw values are written with the output's encoding turned off, then turned back on.
			// The caller must make sure the value cannot break out of the quoted attribute.
			if (this.isRaw)
			{
				output.SetEncoding(false);
				output.Write(this.value);
				output.SetEncoding(true);
			}
			else
			{
				// Encoded once here. The output's own encoding is assumed not to encode the value
				// a second time.
				string encoded = StringUtilities.HtmlEncode(this.value);
				output.Write(encoded);
			}
			output.Write("\" />");
		}
	}
}
