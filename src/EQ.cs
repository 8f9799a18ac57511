using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class EQ : UserControl
	{
		public delegate void PanelHandler(object sender);
		public delegate void OnHandler(object sender, bool newVal);
		public delegate void ValueHandler(object sender, uint newVal);
		public event PanelHandler Collapse, Expand, RecallClicked, StoreClicked;
		public event OnHandler EQOn;
		public event ValueHandler HFCornerChange, HFGainChange, LFCornerChange, LFGainChange;
		public CollapseExpand ExpandCollapse = new CollapseExpand();
		public bool Open { get; set; }
		public void HFCornerChanged(byte v) { }
		public void HFGainChanged(long v) { }
		public void LFCornerChanged(long v) { }
		public void LFGainChanged(long v) { }
		public void OnOffChanged(long v) { }
		public void UpdateOn(bool on) { }
		public void UpdateGraph() { }
	}
}
