using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Store : Form
	{
		public ListBox listBox = new ListBox();
	}
}
