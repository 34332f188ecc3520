using System.ComponentModel;

namespace Samples.Models
{
	/// <summary>
	/// SomeObject class with properties.
	/// </summary>
	public class SomeObject
	{
		/// <summary>
		/// No Category is set on these properties, so the grid shows them under its default
		/// grouping. DisplayName supplies the label with its space.
		/// </summary>
		private string colorA;
		private string colorB;
		private string colorC;

		/// <summary>
		/// The Color A property.
		/// </summary>
		[Description("Some color."), DisplayName("Color A")]
		public string ColorA
		{
			get { return colorA; }
			set { colorA = value; }
		}

		/// <summary>
		/// The Color B property.
		/// </summary>
		[Description("Some color."), DisplayName("Color B")]
		public string ColorB
		{
			get { return colorB; }
			set { colorB = value; }
		}

		/// <summary>
		/// The Color C property.
		/// </summary>
		[Description("Some color."), DisplayName("Color C")]
		public string ColorC
		{
			get { return colorC; }
			set { colorC = value; }
		}
	}
}
