/*
 * Room-correction panel with two toggle-style check boxes and a graph. The form pushes values in
 * through BypassChanged and StartChanged, which go through SetChecked so no event is echoed back.
 * A user change raises BypassClicked with the new state, or RMCClicked when Start is pressed.
 * Clicking the graph raises GraphClicked, and the graph only reflects whether all RMC values are
 * invalid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Bottom panel for room correction: bypass, start of a calibration, and a small graph
	/// that opens the room correction display when clicked.
	/// </summary>
	public class RMC : CollapsiblePanel
	{
		public delegate void ClickHandler(object sender, bool b);
		public event PanelHandler GraphClicked;
		public event ClickHandler BypassClicked, RMCClicked;

		private Label _Title = new Label();
		private CheckBox _Bypass = new CheckBox();
		private CheckBox _Start = new CheckBox();
		private Panel _Graph = new Panel();
		private bool _AllInvalid = true;

		public RMC()
		{
			Size = new Size(157, 120);

			_Title.Text = "RMC";
			_Title.Font = new Font(Font, FontStyle.Bold);
			_Title.Location = new Point(20, 4);
			_Title.AutoSize = true;

			_Bypass.Text = "Bypass";
			_Bypass.Appearance = Appearance.Button;
			_Bypass.TextAlign = ContentAlignment.MiddleCenter;
			_Bypass.Location = new Point(20, 24);
			_Bypass.Size = new Size(64, 24);
			_Bypass.CheckedChanged += new EventHandler(Bypass_CheckedChanged);

			_Start.Text = "Start";
			_Start.Appearance = Appearance.Button;
			_Start.TextAlign = ContentAlignment.MiddleCenter;
			_Start.Location = new Point(88, 24);
			_Start.Size = new Size(64, 24);
			_Start.CheckedChanged += new EventHandler(Start_CheckedChanged);

			_Graph.Location = new Point(20, 54);
			_Graph.Size = new Size(132, 60);
			_Graph.BorderStyle = BorderStyle.FixedSingle;
			_Graph.Cursor = Cursors.Hand;
			_Graph.Paint += new PaintEventHandler(Graph_Paint);
			_Graph.Click += new EventHandler(Graph_Click);

			Controls.Add(_Title);
			Controls.Add(_Bypass);
			Controls.Add(_Start);
			Controls.Add(_Graph);
		}

		/// <summary>
		/// True disables the Bypass box so the user can't change it. The form can still set it
		/// through BypassChanged.
		/// </summary>
		public bool Bypass_locked
		{
			get { return !_Bypass.Enabled; }
			set { _Bypass.Enabled = !value; }
		}

		public void BypassChanged(long v)
		{
			// Only 1 checks the box; 0 or any other value clears it.
			SetChecked(_Bypass, v == 1);
		}

		public void StartChanged(long v)
		{
			SetChecked(_Start, v == 1);
		}

		public void UpdateGraph(bool allInvalid)
		{
			// With allInvalid, the graph is drawn on grey with a grey curve; otherwise it is drawn
			// on white in blue.
			_AllInvalid = allInvalid;
			_Graph.Invalidate();
		}

		private void Bypass_CheckedChanged(object sender, EventArgs e)
		{
			if (!_Updating && BypassClicked != null)
				BypassClicked(this, _Bypass.Checked);
		}

		private void Start_CheckedChanged(object sender, EventArgs e)
		{
			// Only pressing starts a calibration; the form releases the button itself.
			if (!_Updating && _Start.Checked && RMCClicked != null)
				RMCClicked(this, true);
		}

		private void Graph_Click(object sender, EventArgs e)
		{
			if (GraphClicked != null)
				GraphClicked(this);
		}

		private void Graph_Paint(object sender, PaintEventArgs e)
		{
			int w = _Graph.ClientSize.Width, h = _Graph.ClientSize.Height;
			e.Graphics.Clear(_AllInvalid ? Color.Gainsboro : Color.White);
			e.Graphics.DrawLine(Pens.Silver, 0, h / 2, w, h / 2);

			// A fixed correction shape: a dip at low frequencies that rises back to flat.
			Point[] pts = new Point[w];
			for (int x = 0; x < w; x++)
			{
				double t = (double)x / (w - 1);
				// This is a Gaussian dip centred at a fifth of the width and about a tenth of the
				// width wide. At its centre it falls 35 percent of the height below the middle
				// line, for example 21 pixels in a graph 60 pixels high.
				double dip = Math.Exp(-Math.Pow((t - 0.2) / 0.1, 2));
				pts[x] = new Point(x, h / 2 + (int)(dip * h * 0.35));
			}
			using (Pen pen = new Pen(_AllInvalid ? Color.Gray : Color.RoyalBlue, 2))
				e.Graphics.DrawLines(pen, pts);
		}
	}
}
