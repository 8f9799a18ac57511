using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Options : Form
	{
		public Options(TSeriesApp app) { }
		public void UpdateDemoMode() { }
	}
}
