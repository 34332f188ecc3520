namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// the posted text of a property update that succeeded
	/// </summary>
	internal class ValueUpdate
	{
		private string value;

		internal string Value
		{
			get { return value; }
		}

		internal ValueUpdate(string value)
		{
			this.value = value;
		}
	}

	/// <summary>
	/// the posted text of a property update that failed, with the error's message
	/// </summary>
	internal class ValueError : ValueUpdate
	{
		private string errorText;

		internal string ErrorText
		{
			get { return errorText; }
		}

		internal ValueError(string value, string errorText) : base(value)
		{
			this.errorText = errorText;
		}
	}
}
