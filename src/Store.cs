using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The same choice as Recall, to store to.
	/// </summary>
	public class Store : Recall
	{
		public Store()
		{
			Text = "Store Preset";
		}
	}
}
