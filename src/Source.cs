using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Bottom panel that picks the audio input: Analog (0) or Digital (1).
	/// </summary>
	public class Source : UserControl
	{
		public delegate void PanelHandler(object sender);
		public delegate void SourceHandler(object sender, byte val);
		public event PanelHandler Collapse, Expand;
		public event SourceHandler SourceChanged;
		public CollapseExpand ExpandCollapse = new CollapseExpand();

		private Label _Title = new Label();
		private RadioButton[] _Inputs = new RadioButton[] { new RadioButton(), new RadioButton() };
		private bool _Open = true;
		private bool _Updating;

		public Source()
		{
			Size = new Size(99, 120);

			ExpandCollapse.Dock = DockStyle.Left;
			ExpandCollapse.Width = 15;
			ExpandCollapse.MouseDown += new MouseEventHandler(ExpandCollapse_MouseDown);

			_Title.Text = "Source";
			_Title.Font = new Font(Font, FontStyle.Bold);
			_Title.Location = new Point(20, 4);
			_Title.AutoSize = true;

			string[] names = new string[] { "Analog", "Digital" };
			for (int i = 0; i < _Inputs.Length; i++)
			{
				_Inputs[i].Text = names[i];
				_Inputs[i].Location = new Point(20, 30 + i * 24);
				_Inputs[i].Size = new Size(75, 22);
				_Inputs[i].CheckedChanged += new EventHandler(Input_CheckedChanged);
			}

			Controls.Add(ExpandCollapse);
			Controls.Add(_Title);
			Controls.AddRange(_Inputs);
		}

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

		public void InputChanged(long v)
		{
			_Updating = true;
			try
			{
				for (int i = 0; i < _Inputs.Length; i++)
					_Inputs[i].Checked = (v == i);
			}
			finally
			{
				_Updating = false;
			}
		}

		private void Input_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton r = (RadioButton)sender;
			// Only the button being picked reports; the one it replaces is ignored.
			if (_Updating || !r.Checked)
				return;
			if (SourceChanged != null)
				SourceChanged(this, (byte)Array.IndexOf(_Inputs, r));
		}

		private void ExpandCollapse_MouseDown(object sender, MouseEventArgs e)
		{
			if (Open)
			{
				Open = false;
				if (Collapse != null)
					Collapse(this);
			}
			else
			{
				Open = true;
				if (Expand != null)
					Expand(this);
			}
		}
	}
}
