using System;

namespace Norsarex.WebPropertyGrid.Mvc
{
	/// <summary>
	/// marks a property whose value is picked with the page's own picker
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class CustomPickerAttribute : Attribute
	{
		private PickerStyle pickerStyle;

		public PickerStyle PickerStyle
		{
			get { return pickerStyle; }
		}

		public CustomPickerAttribute(PickerStyle pickerStyle)
		{
			this.pickerStyle = pickerStyle;
		}
	}

	/// <summary>
	/// gives a property a help link, shown with its description
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class HelpLinkAttribute : Attribute
	{
		private string helpLink;

		public string HelpLink
		{
			get { return helpLink; }
		}

		public HelpLinkAttribute(string helpLink)
		{
			this.helpLink = helpLink;
		}
	}
}
