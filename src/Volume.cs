using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Volume : UserControl
	{
		public delegate void PanelHandler(object sender);
		public delegate void ValueHandler(object sender, uint newVal);
		public delegate void SwitchHandler(object sender, bool newVal);
		public event PanelHandler MetersClicked;
		public event ValueHandler VolumeChange;
		public event SwitchHandler DimChange, MuteChange;
		public void VolumeChanged(long v) { }
		public void DimChanged(long v) { }
		public void MuteChanged(byte v) { }
	}
}
