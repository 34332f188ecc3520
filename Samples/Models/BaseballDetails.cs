using System.ComponentModel;

namespace Samples.Models
{
	/// <summary>
	/// A baseball player's season, edited on the UpdateModes page.
	/// </summary>
	public class BaseballDetails
	{
		private string? player;
		private string? team;
		private string? position;
		private int homeRuns;

		[Category("Player"), Description("The player's name.")]
		public string? Player
		{
			get { return player; }
			set { player = value; }
		}

		[Category("Player"), Description("The player's team.")]
		public string? Team
		{
			get { return team; }
			set { team = value; }
		}

		[Category("Player"), Description("The position the player fields.")]
		public string? Position
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>
		/// HomeRuns is an int, so posted text that is not a whole number cannot be stored.
		/// </summary>
		[Category("Season"), Description("Home runs hit this season.")]
		public int HomeRuns
		{
			get { return homeRuns; }
			set { homeRuns = value; }
		}

		/// <summary>
		/// A BaseballDetails made without Create has null strings and zero home runs.
		/// </summary>
		public static BaseballDetails Create()
		{
			var result = new BaseballDetails()
			{
				Player = "Casey",
				Team = "Mudville",
				Position = "Center field",
				HomeRuns = 21
			};
			return result;
		}
	}
}
