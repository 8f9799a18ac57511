/*
 * Lists each speaker with values read straight from its node: RMC level, RMC state as a name, and
 * delay. UpdateDisplay clears and rebuilds every row, so the form can call it again whenever
 * values change. Closing saves the window position and tells the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A row per speaker with its RMC level, RMC state and delay.
	/// </summary>
	public class RMCDisplay : Form
	{
		// In the order of TSeriesApp.RMC_state.
		private static readonly string[] _States = new string[] { "Disabled", "Enabled", "Uncalibrated", "Bass management invalid" };

		private TSeriesApp _App;
		private ListView _List = new ListView();

		public RMCDisplay(TSeriesApp app, TSeriesApp.Speaker[] speakers)
		{
			_App = app;

			Text = "RMC";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Owner = app;

			_List.View = View.Details;
			_List.FullRowSelect = true;
			_List.GridLines = true;
			_List.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			_List.Dock = DockStyle.Fill;
			_List.Columns.Add("Speaker", 110, HorizontalAlignment.Left);
			_List.Columns.Add("RMC level", 70, HorizontalAlignment.Right);
			_List.Columns.Add("RMC state", 160, HorizontalAlignment.Left);
			_List.Columns.Add("Delay", 60, HorizontalAlignment.Right);
			Controls.Add(_List);

			UpdateDisplay(speakers);
		}

		public void UpdateDisplay(TSeriesApp.Speaker[] speakers)
		{
			// BeginUpdate holds back repainting until EndUpdate, so the list redraws once for the
			// whole rebuild.
			_List.BeginUpdate();
			_List.Items.Clear();

			foreach (TSeriesApp.Speaker speaker in speakers)
			{
				NodeTS node = _App.Nodes[(int)speaker.Def - 1];
				ListViewItem item = new ListViewItem(TSeriesApp.__SpeakerDescription[(int)speaker.Def]);

				// A speaker with no node gets dashes in all three value columns.
				if (node == null)
				{
					item.SubItems.Add("-");
					item.SubItems.Add("-");
					item.SubItems.Add("-");
				}
				else
				{
					long state = Value(node, 0xBEEF0D, 12);

					item.SubItems.Add(Value(node, 0xBEEF00, 2).ToString());
					// A state outside the name table shows as its number, so a state of 7 reads
					// "7".
					item.SubItems.Add(state >= 0 && state < _States.Length ? _States[state] : state.ToString());
					item.SubItems.Add(Value(node, 0xBEEF03, 1).ToString());
				}
				_List.Items.Add(item);
			}

			_List.EndUpdate();
			// Room for the header and every row.
			ClientSize = new Size(404, 24 + 18 * Math.Max(1, speakers.Length));
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_App.Prefs._RMCPos = Location;
			_App.RMCDisplayClosed();
			base.OnFormClosed(e);
		}

		private static long Value(NodeTS node, uint obj, ushort id)
		{
			// Reads from virtual device 1, where the speaker's objects 0xBEEF00 to 0xBEEF0F are
			// kept.
			return node.VirtualDevices[1].Objects[obj].StateVariables[id].Value;
		}
	}
}
