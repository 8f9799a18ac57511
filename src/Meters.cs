using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Meters : Form
	{
		public Meters(TSeriesApp app, TSeriesApp.Speaker[] speakers) { }
		public void UpdateMeters() { }
		public void UpdateSoloMutes() { }
	}
}
