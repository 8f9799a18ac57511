using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Sub : Form
	{
		public Sub(TSeriesApp app, NodeTS node) { Name = "Sub"; }
		public void UpdateBMOnOff(NodeTS node) { }
		public void UpdateRMCLevel(NodeTS node) { }
		public void UpdateDigitalInputAssignment(NodeTS node) { }
		public void UpdateLFEGain(NodeTS node) { }
		public void UpdateSubTrim(NodeTS node) { }
		public void UpdateInputChannel(NodeTS node) { }
		public void UpdateBMCrossover(NodeTS node) { }
		public void UpdatePolarity(NodeTS node) { }
		public void UpdateGraph(NodeTS node) { }
		public void UpdateRMCState(NodeTS node) { }
		public void UpdateRMCPolarity(NodeTS node) { }
		public void UpdateLFELowPass(NodeTS node) { }
		public void Update_AGC_Values(NodeTS node) { }
		public void SoloChanged(byte val) { }
		public void MuteChanged(byte val) { }
	}
}
