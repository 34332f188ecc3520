namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// the standard values of one lookup type, joined by commas, as the client's dropdown reads
	/// them
	/// </summary>
	internal class EntryDropdown
	{
		private string content;
		private bool usesCommas;
		private bool usesIds;

		/// <summary> the items joined by commas; a comma inside an item is written "{comma}" </summary>
		internal string Content
		{
			get { return content; }
		}

		/// <summary> whether an item held a comma that was written "{comma}" </summary>
		internal bool UsesCommas
		{
			get { return usesCommas; }
		}

		/// <summary> whether a rendered row uses the list, so that it is written out </summary>
		internal bool UsesIds
		{
			get { return usesIds; }
			set { usesIds = value; }
		}

		internal EntryDropdown(string content, bool usesCommas)
		{
			this.content = content;
			this.usesCommas = usesCommas;
			this.usesIds = false;
		}
	}
}
