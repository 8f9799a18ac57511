using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public class Recall : Form
	{
		public ListBox listBox = new ListBox();
	}
}
