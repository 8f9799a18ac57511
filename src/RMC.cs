using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class RMC : UserControl
	{
		public delegate void PanelHandler(object sender);
		public delegate void ClickHandler(object sender, bool b);
		public event PanelHandler Collapse, Expand, GraphClicked;
		public event ClickHandler BypassClicked, RMCClicked;
		public CollapseExpand ExpandCollapse = new CollapseExpand();
		public bool Open { get; set; }
		public bool Bypass_locked { get; set; }
		public void BypassChanged(long v) { }
		public void StartChanged(long v) { }
		public void UpdateGraph(bool allInvalid) { }
	}
}
