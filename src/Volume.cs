/*
 * A bottom panel with a vertical 0–255 volume slider, Dim and Mute boxes and a Meters button, each
 * raising its own event to whoever subscribed. VolumeChanged, DimChanged and MuteChanged show
 * values that come from outside: VolumeChanged sets them with _Updating raised, so no event goes
 * back out, and the other two go through SetChecked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Bottom panel with the system volume, dim, mute and the button that opens the meters.
	/// </summary>
	public class Volume : CollapsiblePanel
	{
		public delegate void ValueHandler(object sender, uint newVal);
		public delegate void SwitchHandler(object sender, bool newVal);
		public event PanelHandler MetersClicked;
		public event ValueHandler VolumeChange;
		public event SwitchHandler DimChange, MuteChange;

		private Label _Title = new Label();
		private TrackBar _Level = new TrackBar();
		private CheckBox _Dim = new CheckBox();
		private CheckBox _Mute = new CheckBox();
		private Button _Meters = new Button();

		public Volume()
		{
			Size = new Size(101, 120);

			_Title.Text = "Volume";
			_Title.Font = new Font(Font, FontStyle.Bold);
			_Title.Location = new Point(20, 4);
			_Title.AutoSize = true;

			// A vertical TrackBar has its minimum at the bottom; the arrow keys move 1 step, and
			// paging moves 16, so 16 pages cover the range.
			_Level.Orientation = Orientation.Vertical;
			_Level.Minimum = 0;
			_Level.Maximum = 255;
			_Level.TickStyle = TickStyle.None;
			_Level.AutoSize = false;
			_Level.SmallChange = 1;
			_Level.LargeChange = 16;
			_Level.Location = new Point(17, 22);
			_Level.Size = new Size(34, 96);
			_Level.ValueChanged += new EventHandler(Level_ValueChanged);

			_Dim.Text = "Dim";
			_Dim.Location = new Point(53, 24);
			_Dim.Size = new Size(48, 22);
			_Dim.CheckedChanged += new EventHandler(Dim_CheckedChanged);

			_Mute.Text = "Mute";
			_Mute.Location = new Point(53, 48);
			_Mute.Size = new Size(48, 22);
			_Mute.CheckedChanged += new EventHandler(Mute_CheckedChanged);

			_Meters.Text = "Meters";
			_Meters.Location = new Point(53, 88);
			_Meters.Size = new Size(46, 24);
			_Meters.Click += new EventHandler(Meters_Click);

			Controls.Add(_Title);
			Controls.Add(_Level);
			Controls.Add(_Dim);
			Controls.Add(_Mute);
			Controls.Add(_Meters);
		}

		public void VolumeChanged(long v)
		{
			_Updating = true;
			try
			{
				// Clamps first, because TrackBar throws on an out-of-range Value: 300 shows as
				// 255. The finally block clears _Updating even if that set throws, which would
				// otherwise silence every later event.
				_Level.Value = (int)Math.Max(_Level.Minimum, Math.Min(_Level.Maximum, v));
			}
			finally
			{
				_Updating = false;
			}
		}

		public void DimChanged(long v)
		{
			SetChecked(_Dim, v != 0);
		}

		/// <summary>
		/// Takes a byte, where DimChanged takes a long; any nonzero value checks the box.
		/// </summary>
		public void MuteChanged(byte v)
		{
			SetChecked(_Mute, v != 0);
		}

		private void Level_ValueChanged(object sender, EventArgs e)
		{
			// Events are null when nothing is subscribed, so each one is checked before it is
			// raised.
			if (!_Updating && VolumeChange != null)
				VolumeChange(this, (uint)_Level.Value);
		}

		private void Dim_CheckedChanged(object sender, EventArgs e)
		{
			if (!_Updating && DimChange != null)
				DimChange(this, _Dim.Checked);
		}

		private void Mute_CheckedChanged(object sender, EventArgs e)
		{
			if (!_Updating && MuteChange != null)
				MuteChange(this, _Mute.Checked);
		}

		private void Meters_Click(object sender, EventArgs e)
		{
			if (MetersClicked != null)
				MetersClicked(this);
		}
	}
}
