using System.ComponentModel;

namespace Samples.Models
{
	/// <summary>
	/// Meals category and corresponding properties.
	/// </summary>
	public class MealDetails
	{
		/// <summary>
		/// Every property is in the Meals category, so the grid lists all four under one heading,
		/// each with its Description text.
		/// </summary>
		private string breakfast;
		private string lunch;
		private string snack;
		private string dinner;

		/// <summary>
		/// The value of the Breakfast property, in Meals.
		/// </summary>
		[Category("Meals"), Description("Breakfast meal.")]
		public string Breakfast
		{
			// Properties are plain read/write strings with no ReadOnly attribute, so the grid
			// allows them to be edited.
			get { return breakfast; }
			set { breakfast = value; }
		}

		/// <summary>
		/// The value of the Lunch property, in Meals.
		/// </summary>
		[Category("Meals"), Description("Lunch meal.")]
		public string Lunch
		{
			get { return lunch; }
			set { lunch = value; }
		}

		/// <summary>
		/// The value of the Snack property, in Meals.
		/// </summary>
		[Category("Meals"), Description("Afternoon snack.")]
		public string Snack
		{
			get { return snack; }
			set { snack = value; }
		}

		/// <summary>
		/// The value of the Dinner property, in Meals.
		/// </summary>
		[Category("Meals"), Description("Dinner meal.")]
		public string Dinner
		{
			get { return dinner; }
			set { dinner = value; }
		}

		/// <summary>
		/// Creates an instance of the MealDetails class with fixed values.
		/// </summary>
		public static MealDetails Create1()
		{
			// Create1 and Create2 return different fixed menus, so a page can show two instances
			// side by side or switch between them.
			var result = new MealDetails()
			{
				Breakfast = "Waffle with blueberries",
				Lunch = "Ham and cheese wrap",
				Snack = "Apple",
				Dinner = "Hamburger and fries"
			};
			return result;
		}

		/// <summary>
		/// Creates an instance of the MealDetails class with another set of fixed values.
		/// </summary>
		public static MealDetails Create2()
		{
			var result = new MealDetails()
			{
				Breakfast = "Eggs and toast",
				Lunch = "Peanut butter and jelly sandwich",
				Snack = "Banana",
				Dinner = "Grilled chicken salad"
			};
			return result;
		}
	}
}
