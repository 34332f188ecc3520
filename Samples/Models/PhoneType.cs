namespace Samples.Models
{
	/// <summary>
	/// The type of phone a contact uses.
	/// </summary>
	public enum PhoneType
	{
		Mobile
	}
}
