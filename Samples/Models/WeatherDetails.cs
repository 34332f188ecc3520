using System.ComponentModel;
using Samples.Converters;

namespace Samples.Models
{
	/// <summary>
	/// 7-day forecast and corresponding weather icons.
	/// </summary>
	public class WeatherDetails
	{
		/// <summary>
		/// Each day holds an image path instead of a text forecast. WeatherConverter is attached to
		/// each property to handle how that value is shown or chosen in the grid.
		/// </summary>
		private string monday;
		private string tuesday;
		private string wednesday;
		private string thursday;
		private string friday;
		private string saturday;
		private string sunday;

		/// <summary>
		/// The value of the Monday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Monday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Monday
		{
			// All seven properties share the same Category and converter, so adding a day needs
			// the same attribute set to render the same way.
			get { return monday; }
			set { monday = value; }
		}

		/// <summary>
		/// The value of the Tuesday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Tuesday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Tuesday
		{
			get { return tuesday; }
			set { tuesday = value; }
		}

		/// <summary>
		/// The value of the Wednesday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Wednesday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Wednesday
		{
			get { return wednesday; }
			set { wednesday = value; }
		}

		/// <summary>
		/// The value of the Thursday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Thursday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Thursday
		{
			get { return thursday; }
			set { thursday = value; }
		}

		/// <summary>
		/// The value of the Friday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Friday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Friday
		{
			get { return friday; }
			set { friday = value; }
		}

		/// <summary>
		/// The value of the Saturday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Saturday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Saturday
		{
			get { return saturday; }
			set { saturday = value; }
		}

		/// <summary>
		/// The value of the Sunday property, in Forecast.
		/// </summary>
		[Category("Forecast"), Description("Sunday's weather."), TypeConverter(typeof(WeatherConverter))]
		public string Sunday
		{
			get { return sunday; }
			set { sunday = value; }
		}

		/// <summary>
		/// Creates an instance of the WeatherDetails class with fixed values.
		/// </summary>
		public static WeatherDetails Create()
		{
			// The paths are site-relative and must match image files that are served under
			// /Images/SelectionChange/Small. A name that does not exist there produces a broken
			// image.
			var result = new WeatherDetails()
			{
				Monday = "/Images/SelectionChange/Small/Sunny.png",
				Tuesday = "/Images/SelectionChange/Small/Sunny.png",
				Wednesday = "/Images/SelectionChange/Small/Fair.png",
				Thursday = "/Images/SelectionChange/Small/Cloudy.png",
				Friday = "/Images/SelectionChange/Small/Rain.png",
				Saturday = "/Images/SelectionChange/Small/Fair.png",
				Sunday = "/Images/SelectionChange/Small/Sunny.png"
			};
			return result;
		}
	}
}
