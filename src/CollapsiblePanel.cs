using System;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A bottom panel that its ExpandCollapse strip at the left edge opens and closes; the form
	/// sets its width on Collapse and Expand.
	/// </summary>
	public class CollapsiblePanel : UserControl
	{
		public delegate void PanelHandler(object sender);
		public event PanelHandler Collapse, Expand;
		public CollapseExpand ExpandCollapse = new CollapseExpand();

		/// <summary>
		/// Set while the panel shows a value the form hands it, so its controls raise no change.
		/// </summary>
		protected bool _Updating;
		private bool _Open = true;

		public CollapsiblePanel()
		{
			ExpandCollapse.Dock = DockStyle.Left;
			ExpandCollapse.Width = 15;
			ExpandCollapse.MouseDown += new MouseEventHandler(ExpandCollapse_MouseDown);
			Controls.Add(ExpandCollapse);
		}

		/// <summary>
		/// Shows or hides the panel's controls but the strip.
		/// </summary>
		public bool Open
		{
			get { return _Open; }
			set
			{
				_Open = value;
				foreach (Control c in Controls)
				{
					if (c != ExpandCollapse)
						c.Visible = value;
				}
			}
		}

		protected void SetChecked(CheckBox box, bool value)
		{
			_Updating = true;
			try
			{
				box.Checked = value;
			}
			finally
			{
				_Updating = false;
			}
		}

		private void ExpandCollapse_MouseDown(object sender, MouseEventArgs e)
		{
			Open = !Open;
			if (Open && Expand != null)
				Expand(this);
			else if (!Open && Collapse != null)
				Collapse(this);
		}
	}
}
