namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// Supplies the two property descriptors the grid builds its own rows from: OxED8 for
	/// category rows and OxB52 for the notice row. Both are read-only.
	/// </summary>
	internal class GridEntryAttributes
	{
		public string OxED8
		{
			get { return ""; }
		}

		public string OxB52
		{
			get { return ""; }
		}
	}
}
