using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Spkr : Form
	{
		public Spkr(TSeriesApp app, NodeTS node) { Name = "Spkr"; }
		public void UpdateRMCLevel(NodeTS node) { }
		public void UpdateGraph(NodeTS node) { }
		public void UpdateRMCState(NodeTS node) { }
		public void SoloChanged(byte val) { }
		public void MuteChanged(byte val) { }
	}
}
