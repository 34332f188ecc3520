namespace Samples.Converters
{
	public class StateConverter : BaseConverter
	{
		/// <summary>
		/// The abbreviations of the US states and the District of Columbia.
		/// </summary>
		public static readonly string[] States = new string[] {
			"AK", "AL", "AR", "AZ", "CA", "CO", "CT", "DC", "DE", "FL", "GA", "HI", "IA", "ID", "IL", "IN", "KS",
			"KY", "LA", "MA", "MD", "ME", "MI", "MN", "MO", "MS", "MT", "NC", "ND", "NE", "NH", "NJ", "NM", "NV",
			"NY", "OH", "OK", "OR", "PA", "RI", "SC", "SD", "TN", "TX", "UT", "VA", "VT", "WA", "WI", "WV", "WY"
		};
		public override string[] GetValues()
		{
			return States;
		}
	}
}
