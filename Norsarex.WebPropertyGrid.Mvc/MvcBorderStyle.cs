using System;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// 	<para>Specifies the style of the control border.</para>
	/// </summary>
	public enum MvcBorderStyle
	{
		/// <summary>
		/// 	<para>No border style is set.</para>
		/// </summary>
		NotSet = 0,
		/// <summary>
		/// 	<para>Specifies no border.</para>
		/// </summary>
		None = 1,
		/// <summary>
		/// 	<para>Specifies a dotted line border.</para>
		/// </summary>
		Dotted = 2,
		/// <summary>
		/// 	<para>Specifies a dashed line border.</para>
		/// </summary>
		Dashed = 3,
		/// <summary>
		/// 	<para>Specifies a solid line border.</para>
		/// </summary>
		Solid = 4,
		/// <summary>
		/// 	<para>Specifies a double line border.</para>
		/// </summary>
		Double = 5,
		/// <summary>
		/// 	<para>Specifies a 3-D grooved border.</para>
		/// </summary>
		Groove = 6,
		/// <summary>
		/// 	<para>Specifies a 3-D ridged border.</para>
		/// </summary>
		Ridge = 7,
		/// <summary>
		/// 	<para>Specifies a 3-D inset border.</para>
		/// </summary>
		Inset = 8,
		/// <summary>
		/// 	<para>Specifies a 3-D outset border.</para>
		/// </summary>
		Outset = 9
	}
}
