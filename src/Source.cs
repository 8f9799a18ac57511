/*
 * Two radio buttons for the input. InputChanged shows the speakers' value with _Updating set, so
 * nothing is reported back. A user's pick raises SourceChanged with the button's index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Bottom panel that picks the audio input: Analog (0) or Digital (1).
	/// </summary>
	public class Source : CollapsiblePanel
	{
		public delegate void SourceHandler(object sender, byte val);
		public event SourceHandler SourceChanged;

		private Label _Title = new Label();
		private RadioButton[] _Inputs = new RadioButton[] { new RadioButton(), new RadioButton() };

		public Source()
		{
			Size = new Size(99, 120);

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

			Controls.Add(_Title);
			Controls.AddRange(_Inputs);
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
	}
}
