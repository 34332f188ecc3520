using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.Mvc;
using Norsarex.WebPropertyGrid.Mvc;

namespace Example
{
	/// <summary>
	/// the object the example's grid shows
	/// </summary>
	public class Order
	{
		[Category("Order"), Description("Who the order is for.")]
		public string Customer { get; set; } = "Ada";

		[Category("Order"), Description("How many items.")]
		public int Quantity { get; set; } = 1;

		[Category("Order")]
		public bool Gift { get; set; }
	}

	/// <summary>
	/// the view data a view would hand to its HtmlHelper
	/// </summary>
	internal class ViewDataContainer : IViewDataContainer
	{
		public ViewDataDictionary ViewData { get; set; } = new ViewDataDictionary();
	}

	internal static class Program
	{
		private static void Main()
		{
			HtmlHelper Html = new HtmlHelper(new ViewContext(), new ViewDataContainer());

			// First request: the grid shows the order.
			Order order = new Order();
			WebPropertyGridBuilder grid = Html.Norsarex_WebPropertyGrid("WebPropertyGrid1").SelectedObject(order);
			Console.WriteLine(grid.RenderControl());

			// The post a browser sends back for that grid: the state field set, and the edits,
			// each value passed through JavaScript's escape().
			NameValueCollection form = new NameValueCollection();
			form["WebPropertyGrid1_iwpgAF"] = "1";
			form["WebPropertyGrid1_iwpgTB"] = "";
			form["WebPropertyGrid1_iwpgZP"] = "{\"Customer\":\"Grace%20Hopper\",\"Quantity\":\"3\",\"Gift\":\"True\"}";

			Order posted = new Order();
			WebPropertyGridBuilder postedGrid = Html.Norsarex_WebPropertyGrid("WebPropertyGrid1", form).SelectedObject(posted);
			Console.WriteLine(postedGrid.RenderControl());
			Console.WriteLine("UpdateOccurred: {0}, UpdateSuccessCount: {1}, UpdateErrorCount: {2}", postedGrid.UpdateOccurred, postedGrid.UpdateSuccessCount, postedGrid.UpdateErrorCount);
			Console.WriteLine("Customer: {0}, Quantity: {1}, Gift: {2}", posted.Customer, posted.Quantity, posted.Gift);
		}
	}
}
