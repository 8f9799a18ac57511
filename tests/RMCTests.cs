/*
 * Covers the room-correction panel: the Bypass checkbox, calibration started from the app or from
 * speaker 1, a failed calibration, and how each state reported through Process_CFX_0D sets the
 * bypass controls. Toggle fetches a checkbox of the RMC panel. AssertPanelsEnabled checks that the
 * EQ, RMC, Source and Volume panels are all locked or all free, which is how RMC mode shows on the
 * form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class RMCTests
	{
		private static CheckBox Toggle(App app, string name)
		{
			return App.Field<CheckBox>(App.Field<RMC>(app.Form, "RMC"), name);
		}

		private static void AssertPanelsEnabled(App app, bool enabled)
		{
			foreach (string panel in new string[] { "EQ", "RMC", "Source", "Volume" })
				Assert.Equal(enabled, App.Field<Control>(app.Form, panel).Enabled);
		}

		[Fact]
		public void BypassSwitchesRoomCorrectionOnEverySpeaker()
		{
			using (App app = App.Stereo())
			{
				CheckBox bypass = Toggle(app, "_Bypass");
				Assert.True(bypass.Checked);
				// Bypass works opposite to the speaker value: unchecked sends 1 at id 12, and
				// checked sends 0.
				bypass.Checked = false;
				Assert.Equal(1, app.Value(2, 0xBEEF0D, 12));
				PanelTests.Held(app, 0xBEEF0D, 12, 1, 1, 2, 9);
				bypass.Checked = true;
				PanelTests.Held(app, 0xBEEF0D, 12, 0, 1, 2, 9);
			}
		}

		[Fact]
		public void StartCalibratesThenTheTimerEndsRMCMode()
		{
			using (App app = App.Stereo())
			{
				// Set before _Start is checked, because checking it raises the RMC Confirmation
				// box that this answers.
				app.Answer = DialogResult.Yes;
				Toggle(app, "_Start").Checked = true;
				Assert.Contains("RMC Confirmation", app.Caption);
				Assert.True(app.Form.RMCMode);
				AssertPanelsEnabled(app, false);

				// Speaker 1 reports the calibration running; the values are fetched again
				Timer timer = App.Field<Timer>(app.Form, "timer");
				App.Pump(delegate { return timer.Enabled && app.Value(2, 0xBEEF0D, 12) == 1; });
				Assert.Equal(TSeriesApp.RMC_state.RMC_enabled, App.Field<TSeriesApp.RMC_state>(app.Form, "_rmc_state"));

				// OnTick is invoked directly instead of waiting for the interval. It must leave
				// RMC mode, stop the timer, clear _Start and free the panels.
				App.Call(timer, "OnTick", EventArgs.Empty);
				Assert.False(app.Form.RMCMode);
				Assert.False(timer.Enabled);
				Assert.False(Toggle(app, "_Start").Checked);
				AssertPanelsEnabled(app, true);
			}
		}

		[Fact]
		public void AFailedCalibrationGivesTheInterfaceBack()
		{
			using (App app = App.Stereo())
			{
				app.Answer = DialogResult.Yes;
				Toggle(app, "_Start").Checked = true;
				app.Speaker(1).FailCalibration();
				App.Pump(delegate { return app.Caption.Contains("RMC Error"); });
				Assert.False(app.Form.RMCMode);
				AssertPanelsEnabled(app, true);
			}
		}

		[Fact]
		public void RMCStartedOnTheSpeakerClosesTheWindowsAndLocksTheInterface()
		{
			using (App app = App.Stereo())
			{
				// A floorplan window is opened first so that RMC mode has one to close.
				FloorplanTests.Open(app.Form, 160, 190);
				app.Speaker(1).PressRMC();
				App.Pump(delegate { return app.Form.RMCMode; });
				Assert.Null(app.Form.Forms[0]);
				Assert.True(Toggle(app, "_Start").Checked);
				AssertPanelsEnabled(app, false);
				App.Pump(delegate { return App.Field<Timer>(app.Form, "timer").Enabled; });
			}
		}

		[Fact]
		public void TheRMCStateLocksTheBypassAndAnInvalidStateThrows()
		{
			using (App app = new App(null))
			{
				RMC rmc = App.Field<RMC>(app.Form, "RMC");
				// States 0 to 3 are accepted: 2 and 3 lock Bypass, only 1 clears it, and the state
				// byte is also read back at node 10.
				for (byte state = 0; state < 4; state++)
				{
					App.Call(app.Form, "Process_CFX_0D", new SV_DATA_VAL[] { new SV_DATA_VAL(12, eSvValueTypes.UBYTE, state) }, new IQNetAddress(1, 0x01BEEF0D));
					Assert.Equal((TSeriesApp.RMC_state)state, App.Field<TSeriesApp.RMC_state>(app.Form, "_rmc_state"));
					Assert.Equal(state >= 2, rmc.Bypass_locked);
					Assert.Equal(state != 1, Toggle(app, "_Bypass").Checked);
					Assert.Equal(state, app.Value(10, 0xBEEF0D, 12));
				}
				// App.Call goes through reflection, so the exception for the out-of-range state 4
				// arrives wrapped in TargetInvocationException.
				Assert.Throws<TargetInvocationException>(delegate
				{
					App.Call(app.Form, "Process_CFX_0D", new SV_DATA_VAL[] { new SV_DATA_VAL(12, eSvValueTypes.UBYTE, 4) }, new IQNetAddress(1, 0x01BEEF0D));
				});
			}
		}
	}
}
