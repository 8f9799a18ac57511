/*
 * Checks the windows the main form opens and what it draws: meters, options, the alert for
 * speakers that match no plan, and the RMC display. Pixel renders the form into an 800 by 600
 * bitmap through its background and foreground paint calls, in that order, so colors can be read
 * at fixed points. Several cases close a window and expect the form's field for it to be null
 * afterward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class WindowTests
	{
		private static Color Pixel(TSeriesApp form, int x, int y)
		{
			using (Bitmap bmp = new Bitmap(800, 600))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					// The background is painted first so that OnPaint draws over it. x and y must
					// lie inside 800 by 600, or GetPixel throws.
					App.Call(form, "OnPaintBackground", new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));
					App.Call(form, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));
				}
				return bmp.GetPixel(x, y);
			}
		}

		[Fact]
		public void MeterFramesFillTheMetersWhoseSoloAndMuteWork()
		{
			using (App app = App.Stereo())
			{
				Volume volume = App.Field<Volume>(app.Form, "Volume");
				App.Field<TrackBar>(volume, "_Level").Value = 200;
				App.Press(PanelTests.Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Right));
				// Meter values sit in slots 0, 1 and 8 for speakers 1, 2 and 9. The muted right
				// speaker reads 0, and the others read 200.
				App.Pump(delegate { byte[] m = app.Form.MeterVals; return m[0] == 200 && m[1] == 0 && m[8] == 200; });
				TSeriesApp.Speaker left = App.Field<TSeriesApp.Floorplan[]>(app.Form, "_Floorplans")[3].Speakers[0];
				// The left speaker of plan 3 must show a lime-green pixel 2 right of and 39 below
				// its SPL point.
				Assert.Equal(Color.LimeGreen.ToArgb(), Pixel(app.Form, left.SPL.X + 2, left.SPL.Y + 39).ToArgb());

				App.Call(App.Field<Button>(volume, "_Meters"), "OnClick", EventArgs.Empty);
				Meters meters = App.Field<Meters>(app.Form, "_Meters");
				App.Pump(delegate { return App.Field<int[]>(meters, "_Levels")[0] == 200; });
				// The meters window holds three levels, with the muted speaker again at 0.
				Assert.Equal(new int[] { 200, 0, 200 }, App.Field<int[]>(meters, "_Levels"));

				// Solo and mute in the meters window act on the floorplan buttons too: Solos[2] is
				// Subwoofer1's solo, and Mutes[0] is the left mute.
				App.Press(App.Field<PushButton[]>(meters, "_Solos")[2]);
				App.Press(App.Field<PushButton[]>(meters, "_Mutes")[0]);
				Assert.Equal(PushButton.eImageState.Amber, PanelTests.Button(app.Form, "Solo", TSeriesApp.eSpeakerID.Subwoofer1).State);
				Assert.Equal(PushButton.eImageState.Red, PanelTests.Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Left).State);
				PanelTests.Held(app, 0xBEEF0D, 9, 1, 1, 2, 9);
				PanelTests.Held(app, 0xBEEF0D, 0, 1, 1);

				meters.Close();
				Assert.Null(App.Field<Meters>(app.Form, "_Meters"));
				// Closing saves the window's location in Prefs._MetersPos.
				Assert.Equal(meters.Location, app.Form.Prefs._MetersPos);
			}
		}

		[Fact]
		public void OptionsChangeWhatTheyName()
		{
			using (App app = App.Stereo())
			{
				App.Press(App.Field<PictureBox>(app.Form, "OptionsTab"));
				Options options = App.Field<Options>(app.Form, "_Options");
				// Indexes come from enum values, so each combo's items must be in enum order.
				App.Field<ComboBox>(options, "_Theme").SelectedIndex = (int)TSeriesApp.eTheames.White;
				App.Field<ComboBox>(options, "_Listener").SelectedIndex = (int)TSeriesApp.eListener.Female;
				App.Field<ComboBox>(options, "_DelayUnits").SelectedIndex = (int)TSeriesApp.eUnits.MSec;
				App.Field<CheckBox>(options, "_ShowSpeakerInfo").Checked = true;
				Assert.Equal(Color.FromArgb(245, 245, 245).ToArgb(), Pixel(app.Form, 5, 5).ToArgb());
				Assert.Equal(Color.FromArgb(200, 90, 140).ToArgb(), Pixel(app.Form, 330, 283).ToArgb());
				Assert.Equal(TSeriesApp.eUnits.MSec, app.Form.DelayUnits);
				Assert.True(app.Form.Prefs._ShowSpeakerInfo);

				// The meters window goes with the nodes it shows; a demo mode chosen while connecting ends the connect window
				App.Call(App.Field<Button>(App.Field<Volume>(app.Form, "Volume"), "_Meters"), "OnClick", EventArgs.Empty);
				CheckBox demo = App.Field<CheckBox>(options, "_DemoMode");
				demo.Checked = true;
				Assert.True(app.Form.DemoMode);
				Assert.True(app.Form.Prefs._DemoMode);
				Assert.Null(app.Network);
				Assert.Null(app.Form.Nodes[0].Messaging);
				demo.Checked = false;
				// Leaving demo mode starts connecting, which creates a ConnectProgress window.
				Assert.NotNull(App.Field<ConnectProgress>(app.Form, "_ProgressBar"));
				demo.Checked = true;
				foreach (Form f in Application.OpenForms)
					Assert.False(f is ConnectProgress);
				demo.Checked = false;
				App.Pump(delegate { return app.Form.CurrentFloorplan == 3 && app.Form.Nodes[0].Messaging != null; });

				App.Field<Button>(options, "_Close").PerformClick();
				Assert.Null(App.Field<Options>(app.Form, "_Options"));
				Assert.Equal(options.Location, app.Form.Prefs._OptionsPos);
			}
		}

		[Fact]
		public void TheAlertIsDrawnWhileTheSpeakersMatchNoPlan()
		{
			using (App app = new App(null))
			{
				Color background = Pixel(app.Form, 400, 300);
				// Left, Right and Subwoofer 2
				for (int i = 2; i < 9; i++)
					app.Form.Nodes[i] = null;
				// Clearing slots 2 to 8 leaves a set that matches no plan. FindFloorplan then
				// paints the alert color (230, 170, 0) at the center, where the background was
				// before.
				App.Call(app.Form, "FindFloorplan");
				Assert.Equal(Color.FromArgb(230, 170, 0).ToArgb(), Pixel(app.Form, 400, 300).ToArgb());
				Assert.NotEqual(background.ToArgb(), Pixel(app.Form, 400, 300).ToArgb());
			}
		}

		[Fact]
		public void TheRMCGraphOpensTheRMCDisplay()
		{
			using (App app = App.Stereo())
			{
				App.Call(App.Field<Panel>(App.Field<RMC>(app.Form, "RMC"), "_Graph"), "OnClick", EventArgs.Empty);
				RMCDisplay display = App.Field<RMCDisplay>(app.Form, "_RMCDisplay");
				// Three items, as many as the speakers 1, 2 and 9 that the stereo set uses in the
				// other cases.
				Assert.Equal(3, App.Field<ListView>(display, "_List").Items.Count);
				display.Close();
				Assert.Null(App.Field<RMCDisplay>(app.Form, "_RMCDisplay"));
			}
		}
	}
}
