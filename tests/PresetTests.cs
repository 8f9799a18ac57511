/*
 * Stores and recalls presets through the EQ panel's Store and Recall buttons, and Pick answers the
 * dialogs that come up. Afterward the volume or EQ value is checked on the form and on speakers 1,
 * 2 and 9. Index 6 goes through a file. The other indexes used here are refused in demo mode.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class PresetTests
	{
		/// <summary>
		/// Presses Store or Recall on the EQ panel and picks the preset; for the file preset, the
		/// file dialog is answered with the file.
		/// </summary>
		private static void Pick(App app, string button, int preset, string file = null)
		{
			// The current handler is kept so that dialogs Pick does not recognise fall through to
			// it. It is put back after the click.
			Action<Form> answer = app.Dialog;
			// Sets the file name on the save dialog for Store and on the open dialog for anything
			// else, before the click, so a file preset finds it ready.
			App.Field<FileDialog>(app.Form, button == "_Store" ? "savePreset" : "openPreset").FileName = file;
			app.Dialog = delegate(Form dialog)
			{
				if (dialog is Recall)
					((Recall)dialog).listBox.SelectedIndex = preset;
				foreach (Control c in dialog.Controls)
					if (c is Button && (c.Text == "Save" || c.Text == "Open"))
					{
						((Button)c).PerformClick();
						return;
					}
				answer(dialog);
			};
			App.Call(App.Field<Button>(App.Field<EQ>(app.Form, "EQ"), button), "OnClick", EventArgs.Empty);
			app.Dialog = answer;
		}

		[Fact]
		public void PresetsAreStoredAndRecalledOnTheSpeakers()
		{
			using (App app = App.Stereo())
			{
				TrackBar volume = App.Field<TrackBar>(App.Field<Volume>(app.Form, "Volume"), "_Level");
				volume.Value = 50;
				PanelTests.Held(app, 0xBEEF00, 1, 50, 1, 2, 9);
				Pick(app, "_Store", 1);
				volume.Value = 90;
				PanelTests.Held(app, 0xBEEF00, 1, 90, 1, 2, 9);

				Pick(app, "_Recall", 1);
				PanelTests.Held(app, 0xBEEF00, 1, 50, 1, 2, 9);
				// Held covers only the speakers; this also waits for the recalled 50 to show on
				// the form's slider. Id 13 then reads 1, the index just recalled.
				App.Pump(delegate { return volume.Value == 50 && app.Value(2, 0xBEEF00, 1) == 50; });
				Assert.Equal(1, app.Value(1, 0xBEEF0D, 13));
			}
		}

		[Fact]
		public void TheFilePresetKeepsTheEQAndSendsItBack()
		{
			// The path is resolved once up front, so the finally block deletes the same file that
			// Store wrote.
			string file = Path.GetFullPath("preset.xml");
			try
			{
				using (App app = App.Stereo())
				{
					NumericUpDown gain = App.Field<NumericUpDown>(App.Field<EQ>(app.Form, "EQ"), "_HFGain");
					gain.Value = 77;
					Pick(app, "_Store", 6, file);
					Assert.True(File.Exists(file));
					gain.Value = 10;
					PanelTests.Held(app, 0xBEEF01, 7, 10, 1, 2, 9);

					Pick(app, "_Recall", 6, file);
					Assert.Equal(77, gain.Value);
					Assert.Equal(77, app.Value(1, 0xBEEF01, 7));
					PanelTests.Held(app, 0xBEEF01, 7, 77, 1, 2, 9);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void InDemoModeSpeakerPresetsAreRefused()
		{
			using (App app = new App(null))
			{
				app.Caption = "";
				Pick(app, "_Recall", 0);
				Pick(app, "_Store", 5);
				// Caption was cleared above, so it holds only the titles seen here, in order, each
				// ended by ';'.
				Assert.Equal("Recall Preset;Recall Error;Store Preset;Store Error;", app.Caption);
			}
		}
	}
}
