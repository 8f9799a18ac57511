using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class ConnectProgress : Form
	{
		public delegate void ProgressTimeOutHandler();
		public event ProgressTimeOutHandler TimeOut;
		public ConnectProgress(uint seconds) { }
	}
}
