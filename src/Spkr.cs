/*
 * Builds the set-up window for one speaker node and fills it from the node's stored state
 * variables through ReadValue, which returns false rather than failing when the node, object or
 * variable is absent. The window's own Solo and Mute clicks flip the button locally first and then
 * hand the new value to the app. The app pushes changes made elsewhere back in through the public
 * Update and Changed methods. The graph is a fixed curve drawn in colour or in grey, depending on
 * one RMC state value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The set-up window of a full-range speaker: model, RMC level, state and graph, solo and mute.
	/// </summary>
	public class Spkr : Form
	{
		// Texts of the RMC state, in the order of TSeriesApp.RMC_state
		private static readonly string[] _RMCStateNames = new string[] {
			"Disabled", "Enabled", "Uncalibrated", "Bass management invalid"};

		protected readonly TSeriesApp _App;
		protected readonly NodeTS _Node;
		private Label _Model;
		private Label _RMCLevel;
		private Label _RMCState;
		private Panel _Graph;
		private PushButton _Solo;
		private PushButton _Mute;
		private Button _Close;
		private bool _GraphEnabled;

		public Spkr(TSeriesApp app, NodeTS node) : this(app, node, "Spkr")
		{
		}

		/// <summary>
		/// For Sub, which adds its controls to the right of these and widens the window.
		/// </summary>
		protected Spkr(TSeriesApp app, NodeTS node, string name)
		{
			_App = app;
			_Node = node;

			// The app checks this Name ("Spkr" or "Sub") to decide which type to cast a form to
			// before calling SoloChanged or MuteChanged on it.
			Name = name;
			Text = TSeriesApp.__SpeakerDescription[node.Address];
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(256, 236);

			AddLabel("Model:", 8, 10);
			_Model = AddLabel(node.Model == null ? "" : node.Model, 90, 10);
			AddLabel("RMC level:", 8, 32);
			_RMCLevel = AddLabel("", 90, 32);
			AddLabel("RMC state:", 8, 54);
			_RMCState = AddLabel("", 90, 54);

			_Graph = new Panel();
			_Graph.BorderStyle = BorderStyle.FixedSingle;
			_Graph.Location = new Point(8, 78);
			_Graph.Size = new Size(240, 80);
			_Graph.Paint += new PaintEventHandler(Graph_Paint);
			Controls.Add(_Graph);

			_Solo = new PushButton();
			_Solo.Location = new Point(8, 170);
			_Solo.Size = new Size(16, 16);
			_Solo.MouseDown += new MouseEventHandler(Solo_MouseDown);
			Controls.Add(_Solo);
			AddLabel("Solo", 28, 171);

			_Mute = new PushButton();
			_Mute.Location = new Point(90, 170);
			_Mute.Size = new Size(16, 16);
			_Mute.MouseDown += new MouseEventHandler(Mute_MouseDown);
			Controls.Add(_Mute);
			AddLabel("Mute", 110, 171);

			_Close = new Button();
			_Close.Text = "Close";
			_Close.Size = new Size(75, 23);
			// 256 - 83 = 173 and 236 - 31 = 205, so the 75 by 23 button ends 8 px from the right
			// and bottom edges.
			_Close.Location = new Point(ClientSize.Width - 83, ClientSize.Height - 31);
			// Anchored, so it stays in the corner when Sub widens the window
			_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_Close.Click += new EventHandler(Close_Click);
			Controls.Add(_Close);

			// The solo of every speaker is held on the first node
			NodeTS soloNode = (app.Nodes[0] != null) ? app.Nodes[0] : node;
			long val;
			// Solo uses the speaker's address as the state variable id, so speaker 3 reads
			// variable 3 of 0xBEEF0D on the first node. Mute is always variable 0 on the speaker's
			// own node.
			if (ReadValue(soloNode, 0xBEEF0D, node.Address, out val))
				SoloChanged((byte)val);
			if (ReadValue(node, 0xBEEF0D, 0, out val))
				MuteChanged((byte)val);
			UpdateRMCLevel(node);
			UpdateRMCState(node);
			UpdateGraph(node);
		}

		public void UpdateRMCLevel(NodeTS node)
		{
			long val;
			if (ReadValue(node, 0xBEEF00, 2, out val))
				_RMCLevel.Text = val.ToString();
		}

		/// <summary>
		/// Grey unless the node's RMC state is enabled.
		/// </summary>
		public void UpdateGraph(NodeTS node)
		{
			long val;
			if (!ReadValue(node, 0xBEEF0D, 12, out val))
				return;
			bool enabled = (val == (long)TSeriesApp.RMC_state.RMC_enabled);
			// The panel is repainted only when the enabled result flips, not on every call.
			if (enabled != _GraphEnabled)
			{
				_GraphEnabled = enabled;
				_Graph.Invalidate();
			}
		}

		public void UpdateRMCState(NodeTS node)
		{
			long val;
			if (!ReadValue(node, 0xBEEF0D, 12, out val))
				return;
			// A value outside the name table, such as 7, is shown as its number.
			if (val >= 0 && val < _RMCStateNames.Length)
				_RMCState.Text = _RMCStateNames[val];
			else
				_RMCState.Text = val.ToString();
		}

		public void SoloChanged(byte val)
		{
			// Any value other than 1 shows the button as Unpressed.
			_Solo.State = (val == 1) ? PushButton.eImageState.Amber : PushButton.eImageState.Unpressed;
		}

		public void MuteChanged(byte val)
		{
			_Mute.State = (val == 1) ? PushButton.eImageState.Red : PushButton.eImageState.Unpressed;
		}

		/// <summary>
		/// False where there is no node or the node does not hold that object and id.
		/// </summary>
		protected static bool ReadValue(NodeTS node, uint obj, ushort id, out long val)
		{
			val = 0;
			// A null result from any lookup below yields false with val left at 0.
			if (node == null)
				return false;
			TELTANEX.VALRIBEX.Storage.Object o = node.VirtualDevices[1].Objects[obj];
			if (o == null)
				return false;
			StateVariable sv = o.StateVariables[id];
			if (sv == null)
				return false;
			val = sv.Value;
			return true;
		}

		protected Label AddLabel(string text, int x, int y)
		{
			return AddLabel(this, text, x, y);
		}

		protected static Label AddLabel(Control parent, string text, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(x, y);
			parent.Controls.Add(label);
			return label;
		}

		private void Graph_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int w = _Graph.ClientSize.Width;
			int h = _Graph.ClientSize.Height;
			g.Clear(_GraphEnabled ? Color.White : Color.Gainsboro);

			Pen grid = Pens.LightGray;
			g.DrawLine(grid, 0, h / 2, w, h / 2);
			// The lines fall at quarter steps; with w 240 they are drawn at 60, 120 and 180.
			for (int x = w / 4; x < w; x += w / 4)
				g.DrawLine(grid, x, 0, x, h);

			// A plain correction curve: a dip at the low end that flattens out towards the top
			Point[] points = new Point[w];
			for (int x = 0; x < w; x++)
			{
				double f = (double)x / w;
				// f runs from 0 up to just under 1. The first bump peaks at f 0.2, where dip is
				// about 0.3, so with h 80 the curve sits 24 px below the centre line. The second
				// bump is a smaller rise centred at f 0.45.
				double dip = Math.Exp(-Math.Pow((f - 0.2) / 0.1, 2)) * 0.3 - Math.Exp(-Math.Pow((f - 0.45) / 0.08, 2)) * 0.12;
				points[x] = new Point(x, (int)(h / 2 + dip * h));
			}
			using (Pen pen = new Pen(_GraphEnabled ? Color.RoyalBlue : Color.DarkGray, 2))
				g.DrawLines(pen, points);
		}

		private void Solo_MouseDown(object sender, MouseEventArgs e)
		{
			// Unpressed becomes 1 and any other state becomes 0. Passing this makes the app skip
			// refreshing this window, which was already updated on the line above.
			byte val = (byte)((_Solo.State == PushButton.eImageState.Unpressed) ? 1 : 0);
			SoloChanged(val);
			// The address is passed as the state variable id in 0xBEEF0D, which matches the read
			// in the constructor.
			_App.SoloChanged(this, _Node.Address, val);
		}

		private void Mute_MouseDown(object sender, MouseEventArgs e)
		{
			byte val = (byte)((_Mute.State == PushButton.eImageState.Unpressed) ? 1 : 0);
			MuteChanged(val);
			// Because the form is not null, the app queues this change to this node's address
			// alone.
			_App.MuteChanged(this, _Node, val);
		}

		private void Close_Click(object sender, EventArgs e)
		{
			_App.CloseForm(this);
		}
	}
}
