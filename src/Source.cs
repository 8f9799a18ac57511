using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Source : UserControl
	{
		public delegate void PanelHandler(object sender);
		public delegate void SourceHandler(object sender, byte val);
		public event PanelHandler Collapse, Expand;
		public event SourceHandler SourceChanged;
		public CollapseExpand ExpandCollapse = new CollapseExpand();
		public bool Open { get; set; }
		public void InputChanged(long v) { }
	}
}
