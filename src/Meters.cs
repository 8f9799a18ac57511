/*
 * Draws a level bar per speaker from the form's meter values and shows the solo and mute states
 * held in the nodes' 0xBEEF0D objects. It sends the user's solo and mute clicks back to the form.
 * UpdateMeters stores the new levels and invalidates only the bars that changed, and OnPaint draws
 * from those stored levels. Closing saves the window position in the preferences and tells the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A column per speaker: its name, its level bar, and its solo and mute buttons.
	/// </summary>
	public class Meters : Form
	{
		private const int ColumnWidth = 76;
		private const int BarTop = 40;
		private const int BarHeight = 120;
		private const int BarWidth = 12;

		private TSeriesApp _App;
		private TSeriesApp.Speaker[] _Speakers;
		private PushButton[] _Solos;
		private PushButton[] _Mutes;
		// The level each bar shows now, so only bars that change are repainted.
		private int[] _Levels;

		public Meters(TSeriesApp app, TSeriesApp.Speaker[] speakers)
		{
			_App = app;
			_Speakers = speakers;
			_Solos = new PushButton[speakers.Length];
			_Mutes = new PushButton[speakers.Length];
			_Levels = new int[speakers.Length];

			Text = "Meters";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			DoubleBuffered = true;
			// The form is at least one column wide, so it still has a width with no speakers. The
			// height leaves 50 pixels below the bars for the solo and mute rows.
			ClientSize = new Size(Math.Max(1, speakers.Length) * ColumnWidth, BarTop + BarHeight + 50);
			Owner = app;

			for (int i = 0; i < speakers.Length; i++)
			{
				int x = i * ColumnWidth;

				Label name = new Label();
				name.Text = TSeriesApp.__SpeakerDescription[(int)speakers[i].Def];
				name.TextAlign = ContentAlignment.MiddleCenter;
				name.Location = new Point(x + 2, 4);
				name.Size = new Size(ColumnWidth - 4, 32);
				Controls.Add(name);

				_Solos[i] = AddButton("Solo", speakers[i], x, BarTop + BarHeight + 8);
				_Solos[i].MouseDown += new MouseEventHandler(Solo_MouseDown);
				_Mutes[i] = AddButton("Mute", speakers[i], x, BarTop + BarHeight + 28);
				_Mutes[i].MouseDown += new MouseEventHandler(Mute_MouseDown);
			}

			UpdateMeters();
			UpdateSoloMutes();
		}

		public void UpdateMeters()
		{
			byte[] vals = _App.MeterVals;

			for (int i = 0; i < _Speakers.Length; i++)
			{
				// Meter values are indexed by speaker number minus one. A missing array, or an
				// index outside it, shows as 0.
				int index = (int)_Speakers[i].Def - 1;
				int level = (vals != null && index >= 0 && index < vals.Length) ? vals[index] : 0;

				if (level != _Levels[i])
				{
					_Levels[i] = level;
					Invalidate(BarRectangle(i));
				}
			}
		}

		public void UpdateSoloMutes()
		{
			NodeTS first = _App.Nodes[0];

			for (int i = 0; i < _Speakers.Length; i++)
			{
				ushort id = (ushort)_Speakers[i].Def;
				NodeTS node = _App.Nodes[id - 1];

				// All solos are kept in the first node, in the state variable numbered by the
				// speaker. Each mute is variable 0 of the speaker's own node. Without a node, both
				// buttons show unpressed and are disabled.
				bool solo = first != null && first.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[id].Value == 1;
				bool mute = node != null && node.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[0].Value == 1;

				_Solos[i].State = solo ? PushButton.eImageState.Amber : PushButton.eImageState.Unpressed;
				_Mutes[i].State = mute ? PushButton.eImageState.Red : PushButton.eImageState.Unpressed;
				_Solos[i].Enabled = node != null;
				_Mutes[i].Enabled = node != null;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			for (int i = 0; i < _Speakers.Length; i++)
			{
				Rectangle bar = BarRectangle(i);
				// Levels from 0 to 255 map onto the bar's 120 pixels, so a level of 128 fills 60
				// pixels from the bottom.
				int height = _Levels[i] * bar.Height / 255;

				e.Graphics.FillRectangle(Brushes.Black, bar);
				e.Graphics.FillRectangle(Brushes.LimeGreen, bar.X, bar.Bottom - height, bar.Width, height);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_App.Prefs._MetersPos = Location;
			_App.MetersClosed();
			base.OnFormClosed(e);
		}

		private Rectangle BarRectangle(int column)
		{
			return new Rectangle(column * ColumnWidth + (ColumnWidth - BarWidth) / 2, BarTop, BarWidth, BarHeight);
		}

		private PushButton AddButton(string caption, TSeriesApp.Speaker speaker, int x, int y)
		{
			PushButton button = new PushButton();
			button.Tag = speaker;
			button.Location = new Point(x + 18, y + 2);
			button.Size = new Size(12, 12);
			Controls.Add(button);

			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(x + 34, y);
			label.Size = new Size(44, 16);
			Controls.Add(label);

			return button;
		}

		private void Solo_MouseDown(object sender, MouseEventArgs e)
		{
			PushButton button = (PushButton)sender;
			// The button toggles at once and sends 1 or 0 for the speaker's number.
			bool amber = button.State != PushButton.eImageState.Amber;

			button.State = amber ? PushButton.eImageState.Amber : PushButton.eImageState.Unpressed;
			_App.SoloChanged(this, (ushort)((TSeriesApp.Speaker)button.Tag).Def, (byte)(amber ? 1 : 0));
		}

		private void Mute_MouseDown(object sender, MouseEventArgs e)
		{
			PushButton button = (PushButton)sender;
			NodeTS node = _App.Nodes[(int)((TSeriesApp.Speaker)button.Tag).Def - 1];

			// A mute goes to the speaker's own node, so with no node the click does nothing.
			if (node == null)
				return;

			bool red = button.State != PushButton.eImageState.Red;

			button.State = red ? PushButton.eImageState.Red : PushButton.eImageState.Unpressed;
			_App.MuteChanged(this, node, (byte)(red ? 1 : 0));
		}
	}
}
