/*
 * Shows five EQ values handed in by the form and reports the user's edits as events. A graph is
 * drawn from the controls' current values. The setters such as HFGainChanged clamp the value into
 * its box and set _Updating around it, so the ValueChanged handler raises nothing back. A user
 * edit passes through Value_ValueChanged, which picks the event by the box that sent it. Every
 * path ends in UpdateGraph, which only invalidates the panel. Graph_Paint turns the raw 0 to 255
 * values into hertz and decibels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Bottom panel for the system EQ: on/off, high and low shelf corner and gain, preset
	/// recall and store, and a small graph of the response.
	/// </summary>
	public class EQ : CollapsiblePanel
	{
		public delegate void OnHandler(object sender, bool newVal);
		public delegate void ValueHandler(object sender, uint newVal);
		public event PanelHandler RecallClicked, StoreClicked;
		public event OnHandler EQOn;
		public event ValueHandler HFCornerChange, HFGainChange, LFCornerChange, LFGainChange;

		// Graph scale: corners as frequencies in Hz, gains as +-12 dB around the flat value 128.
		private const double _MinFreq = 20, _MaxFreq = 20000, _Range = 12;

		private Label _Title = new Label();
		private CheckBox _On = new CheckBox();
		private NumericUpDown _HFCorner = new NumericUpDown();
		private NumericUpDown _HFGain = new NumericUpDown();
		private NumericUpDown _LFCorner = new NumericUpDown();
		private NumericUpDown _LFGain = new NumericUpDown();
		private Label[] _Labels = new Label[4];
		private Button _Recall = new Button();
		private Button _Store = new Button();
		private Panel _Graph = new Panel();

		public EQ()
		{
			Size = new Size(397, 120);

			_Title.Text = "EQ";
			_Title.Font = new Font(Font, FontStyle.Bold);
			_Title.Location = new Point(20, 4);
			_Title.AutoSize = true;

			_On.Text = "On";
			_On.Location = new Point(84, 2);
			_On.Size = new Size(50, 20);
			_On.CheckedChanged += new EventHandler(On_CheckedChanged);

			string[] names = new string[] { "HF corner", "HF gain", "LF corner", "LF gain" };
			NumericUpDown[] values = new NumericUpDown[] { _HFCorner, _HFGain, _LFCorner, _LFGain };
			for (int i = 0; i < values.Length; i++)
			{
				_Labels[i] = new Label();
				_Labels[i].Text = names[i];
				_Labels[i].Location = new Point(20, 28 + i * 23);
				_Labels[i].Size = new Size(62, 20);
				_Labels[i].TextAlign = ContentAlignment.MiddleLeft;

				values[i].Minimum = 0;
				values[i].Maximum = 255;
				values[i].Location = new Point(84, 26 + i * 23);
				values[i].Size = new Size(52, 20);
				values[i].ValueChanged += new EventHandler(Value_ValueChanged);
			}
			// This is set after the shared 0 to 255 range, so the HF corner box stops at 119,
			// which Graph_Paint maps to 20 kHz.
			_HFCorner.Maximum = 119;
			// 128 is the flat gain. The handler is already attached, but no one can have
			// subscribed yet, so this only invalidates the graph.
			_HFGain.Value = 128;
			_LFGain.Value = 128;

			_Recall.Text = "Recall";
			_Recall.Location = new Point(142, 26);
			_Recall.Size = new Size(58, 24);
			_Recall.Click += new EventHandler(Recall_Click);

			_Store.Text = "Store";
			_Store.Location = new Point(142, 54);
			_Store.Size = new Size(58, 24);
			_Store.Click += new EventHandler(Store_Click);

			_Graph.Location = new Point(206, 6);
			_Graph.Size = new Size(185, 108);
			_Graph.BorderStyle = BorderStyle.FixedSingle;
			_Graph.Paint += new PaintEventHandler(Graph_Paint);

			Controls.Add(_Title);
			Controls.Add(_On);
			Controls.AddRange(_Labels);
			Controls.AddRange(values);
			Controls.Add(_Recall);
			Controls.Add(_Store);
			Controls.Add(_Graph);
		}

		public void HFCornerChanged(byte v)
		{
			SetValue(_HFCorner, v);
		}

		public void HFGainChanged(long v)
		{
			SetValue(_HFGain, v);
		}

		public void LFCornerChanged(long v)
		{
			SetValue(_LFCorner, v);
		}

		public void LFGainChanged(long v)
		{
			SetValue(_LFGain, v);
		}

		public void OnOffChanged(long v)
		{
			UpdateOn(v != 0);
		}

		public void UpdateOn(bool on)
		{
			SetChecked(_On, on);
			UpdateGraph();
		}

		public void UpdateGraph()
		{
			_Graph.Invalidate();
		}

		private void SetValue(NumericUpDown box, long v)
		{
			_Updating = true;
			try
			{
				// Out-of-range values are clamped, not rejected: 300 shows as 255 in a gain box
				// and as 119 in the HF corner box.
				box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, v));
			}
			finally
			{
				_Updating = false;
			}
			UpdateGraph();
		}

		private void On_CheckedChanged(object sender, EventArgs e)
		{
			if (_Updating)
				return;
			if (EQOn != null)
				EQOn(this, _On.Checked);
			UpdateGraph();
		}

		private void Value_ValueChanged(object sender, EventArgs e)
		{
			if (_Updating)
				return;
			uint v = (uint)((NumericUpDown)sender).Value;
			// One handler serves all four boxes. The sender decides which event is raised, and the
			// graph redraws even when no one listens.
			if (sender == _HFCorner && HFCornerChange != null)
				HFCornerChange(this, v);
			else if (sender == _HFGain && HFGainChange != null)
				HFGainChange(this, v);
			else if (sender == _LFCorner && LFCornerChange != null)
				LFCornerChange(this, v);
			else if (sender == _LFGain && LFGainChange != null)
				LFGainChange(this, v);
			UpdateGraph();
		}

		private void Recall_Click(object sender, EventArgs e)
		{
			if (RecallClicked != null)
				RecallClicked(this);
		}

		private void Store_Click(object sender, EventArgs e)
		{
			if (StoreClicked != null)
				StoreClicked(this);
		}

		private void Graph_Paint(object sender, PaintEventArgs e)
		{
			int w = _Graph.ClientSize.Width, h = _Graph.ClientSize.Height;
			e.Graphics.Clear(Color.White);
			e.Graphics.DrawLine(Pens.Silver, 0, h / 2, w, h / 2);

			// LF corner spans 20 Hz to 1 kHz, HF corner 1 kHz to 20 kHz.
			double lfCorner = _MinFreq * Math.Pow(50, (double)_LFCorner.Value / 255);
			double hfCorner = 1000 * Math.Pow(20, (double)_HFCorner.Value / 119);
			// Gains map 0 to -12 dB, 128 to 0 dB and 255 to about +11.9 dB. LF corner 255 gives 20
			// * 50 = 1000 Hz, and HF corner 119 gives 1000 * 20 = 20 kHz.
			double lfGain = ((double)_LFGain.Value - 128) / 128 * _Range;
			double hfGain = ((double)_HFGain.Value - 128) / 128 * _Range;

			Point[] pts = new Point[w];
			for (int x = 0; x < w; x++)
			{
				// Each pixel column is a frequency on a log axis, from 20 Hz at the left edge to
				// 20 kHz at the right.
				double f = _MinFreq * Math.Pow(_MaxFreq / _MinFreq, (double)x / (w - 1));
				double db = 0;
				if (_On.Checked)
				{
					// Each shelf gives half its gain at its corner: an LF gain of +6 dB reads +3
					// dB at the LF corner and fades above it. The HF shelf fades below its corner.
					// While the EQ is off, the curve stays at 0 dB.
					db = lfGain / (1 + Math.Pow(f / lfCorner, 2)) + hfGain / (1 + Math.Pow(hfCorner / f, 2));
				}
				// A full 12 dB reaches 4 pixels from the top or bottom edge. Positive dB moves up
				// because screen y grows downward.
				pts[x] = new Point(x, h / 2 - (int)(db / _Range * (h / 2 - 4)));
			}
			Color color = _On.Checked ? Color.RoyalBlue : Color.Gray;
			using (Pen pen = new Pen(color, 2))
				e.Graphics.DrawLines(pen, pts);
		}
	}
}
