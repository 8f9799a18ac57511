/*
 * Opens the subwoofer window from the floorplan, sets its controls, and checks that the values
 * reach the form and the speakers. It also checks that a change made on speaker 9 shows back in
 * the window.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class SubTests
	{
		[Fact]
		public void SubwooferSettingsReachTheNodesAndSpeakersAndTheSpeakersChangesShow()
		{
			using (App app = App.Stereo())
			{
				FloorplanTests.Open(app.Form, 400, 130);
				// The click at (400, 130) must leave a Sub window in slot 8 of Forms.
				Sub sub = (Sub)app.Form.Forms[8];
				App.Field<CheckBox>(sub, "_BMOn").Checked = true;
				App.Field<NumericUpDown>(sub, "_Crossover").Value = 80;
				App.Field<NumericUpDown>(sub, "_SubTrim").Value = 81;
				App.Field<NumericUpDown>(sub, "_LFELowPass").Value = 82;
				App.Field<NumericUpDown[]>(sub, "_AGC")[1].Value = 33;
				App.Field<NumericUpDown[]>(sub, "_AGC")[(int)NodeTS.eAGCValues.DspPreampDrive].Value = 34;
				App.Field<NumericUpDown[]>(sub, "_PeakStop")[1].Value = 55;
				App.Field<NumericUpDown[]>(sub, "_Limiter")[0].Value = 66;

				Assert.Equal(1, app.Value(1, 0xBEEF04, 0));
				Assert.Equal(new long[] { 80, 81, 82 }, new long[] { app.Value(2, 0xBEEF04, 2), app.Value(2, 0xBEEF00, 11), app.Value(2, 0xBEEF0E, 2) });
				// The AGC, peak-stop and limiter values go only to speaker 9, and speaker 1 keeps
				// 0, as checked below. Crossover, trim and low-pass reach all three speakers.
				Assert.Equal(new long[] { 33, 34, 55, 66 }, new long[] { app.Value(9, 0xBEEF0F, 1), app.Value(9, 0xBEEF0B, 2), app.Value(9, 0xBEEF0C, 1), app.Value(9, 0xBEEF0B, 0) });
				PanelTests.Held(app, 0xBEEF04, 0, 1, 1, 2, 9);
				PanelTests.Held(app, 0xBEEF04, 2, 80, 1, 2, 9);
				PanelTests.Held(app, 0xBEEF00, 11, 81, 1, 2, 9);
				PanelTests.Held(app, 0xBEEF0E, 2, 82, 1, 2, 9);
				PanelTests.Held(app, 0xBEEF0F, 1, 33, 9);
				PanelTests.Held(app, 0xBEEF0C, 1, 55, 9);
				PanelTests.Held(app, 0xBEEF0B, 0, 66, 9);
				Assert.Equal(0, app.Speaker(1).Value(0xBEEF0F, 1));

				// A crossover change made on speaker 9 must show up in _Crossover, so values flow
				// both ways.
				app.Speaker(9).ChangeValue(0xBEEF04, 2, 77);
				App.Pump(delegate { return App.Field<NumericUpDown>(sub, "_Crossover").Value == 77; });
			}
		}
	}
}
