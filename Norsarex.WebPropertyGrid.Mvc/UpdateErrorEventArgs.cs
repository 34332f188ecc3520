using System;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// Event arguments for an error raised while updating a property
	/// </summary>
	public class UpdateErrorEventArgs : PropertyEventArgs
	{
		private Exception exception;

		/// <summary>
		/// Has a public setter, so a handler can replace or clear the error it was given.
		/// </summary>
		public Exception Exception
		{
			get { return exception; }
			set { exception = value; }
		}

		internal UpdateErrorEventArgs(Type objectType, string name, Exception exception)
		{
			this.type = objectType;
			this.name = name;
			this.exception = exception;
		}
	}
}
