using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class RMCDisplay : Form
	{
		public RMCDisplay(TSeriesApp app, TSeriesApp.Speaker[] speakers) { }
		public void UpdateDisplay(TSeriesApp.Speaker[] speakers) { }
	}
}
