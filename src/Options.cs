/*
 * Shows the preferences held in the form's Prefs and writes each change back as it happens. A
 * theme change redraws the floorplan and a listener change repaints the form. Demo mode goes to
 * the form's SelectDemoMode rather than into Prefs. UpdateDemoMode brings the box back in line
 * when the form's demo mode changes elsewhere.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The preferences window. Every control applies its change to the preferences at once.
	/// </summary>
	public class Options : Form
	{
		private TSeriesApp _App;
		private ComboBox _Theme = new ComboBox();
		private ComboBox _Listener = new ComboBox();
		private ComboBox _DelayUnits = new ComboBox();
		private CheckBox _ShowSpeakerInfo = new CheckBox();
		private CheckBox _DemoMode = new CheckBox();
		private Button _Close = new Button();
		private bool _Updating;

		public Options(TSeriesApp app)
		{
			_App = app;

			Text = "Options";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// Closed only through the Close button, which goes through the form's CloseOptions.
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(232, 184);

			// Each list holds the enum's names in the order Enum.GetNames returns them, sorted by
			// value. The handlers below cast the selected index straight back to the enum.
			AddCombo("Theme:", _Theme, 12, Enum.GetNames(typeof(TSeriesApp.eTheames)), (int)app.Prefs._CurrentTheame);
			AddCombo("Listener:", _Listener, 40, Enum.GetNames(typeof(TSeriesApp.eListener)), (int)app.Prefs._Listener);
			AddCombo("Delay units:", _DelayUnits, 68, Enum.GetNames(typeof(TSeriesApp.eUnits)), (int)app.Prefs._DelayUnits);

			_ShowSpeakerInfo.Text = "Show speaker info";
			_ShowSpeakerInfo.Location = new Point(12, 98);
			_ShowSpeakerInfo.Size = new Size(208, 22);
			_ShowSpeakerInfo.Checked = app.Prefs._ShowSpeakerInfo;
			Controls.Add(_ShowSpeakerInfo);

			_DemoMode.Text = "Demo mode";
			_DemoMode.Location = new Point(12, 122);
			_DemoMode.Size = new Size(208, 22);
			_DemoMode.Checked = app.DemoMode;
			Controls.Add(_DemoMode);

			_Close.Text = "Close";
			_Close.Location = new Point(145, 152);
			_Close.Size = new Size(75, 24);
			Controls.Add(_Close);

			// Handlers are attached only after the controls hold their starting values.
			_Theme.SelectedIndexChanged += new EventHandler(Theme_SelectedIndexChanged);
			_Listener.SelectedIndexChanged += new EventHandler(Listener_SelectedIndexChanged);
			_DelayUnits.SelectedIndexChanged += new EventHandler(DelayUnits_SelectedIndexChanged);
			_ShowSpeakerInfo.CheckedChanged += new EventHandler(ShowSpeakerInfo_CheckedChanged);
			_DemoMode.CheckedChanged += new EventHandler(DemoMode_CheckedChanged);
			_Close.Click += new EventHandler(Close_Click);
		}

		/// <summary>
		/// Shows the form's demo mode without choosing it again.
		/// </summary>
		public void UpdateDemoMode()
		{
			if (_DemoMode.Checked == _App.DemoMode)
				return;

			// _Updating keeps DemoMode_CheckedChanged from calling SelectDemoMode again with the
			// value that came from the form.
			_Updating = true;
			_DemoMode.Checked = _App.DemoMode;
			_Updating = false;
		}

		private void AddCombo(string caption, ComboBox combo, int y, string[] items, int index)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(12, y + 3);
			label.Size = new Size(80, 18);
			Controls.Add(label);

			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Location = new Point(96, y);
			combo.Size = new Size(124, 21);
			combo.Items.AddRange(items);
			// A stored index out of range is clamped: 5 with three items selects the last item,
			// and -1 selects the first.
			combo.SelectedIndex = Math.Max(0, Math.Min(index, items.Length - 1));
			Controls.Add(combo);
		}

		private void Theme_SelectedIndexChanged(object sender, EventArgs e)
		{
			_App.Prefs._CurrentTheame = (TSeriesApp.eTheames)_Theme.SelectedIndex;
			_App.UpdateFloorplan();
		}

		private void Listener_SelectedIndexChanged(object sender, EventArgs e)
		{
			_App.Prefs._Listener = (TSeriesApp.eListener)_Listener.SelectedIndex;
			_App.Invalidate();
		}

		private void DelayUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Delay units and speaker info are only stored; nothing is redrawn from here.
			_App.Prefs._DelayUnits = (TSeriesApp.eUnits)_DelayUnits.SelectedIndex;
		}

		private void ShowSpeakerInfo_CheckedChanged(object sender, EventArgs e)
		{
			_App.Prefs._ShowSpeakerInfo = _ShowSpeakerInfo.Checked;
		}

		private void DemoMode_CheckedChanged(object sender, EventArgs e)
		{
			if (_Updating)
				return;

			_App.SelectDemoMode(_DemoMode.Checked);
		}

		private void Close_Click(object sender, EventArgs e)
		{
			// The window position is kept in the preferences before the form closes the window.
			_App.Prefs._OptionsPos = Location;
			_App.CloseOptions();
		}
	}
}
