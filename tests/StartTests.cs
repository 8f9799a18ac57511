/*
 * Covers start-up and connection: demo mode without a device, discovering the speakers named in a
 * device description, the blank plan and connect time-out, preferences carried from one run to the
 * next, device arrival and removal messages, and the trace window. Each case builds App from a
 * description or null, optionally with a delegate that is handed the TSeriesApp. DeviceChange
 * feeds WndProc a hand-built message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class StartTests
	{
		[Fact]
		public void WithoutDeviceStartsInDemoModeOnTheLastPlan()
		{
			using (App app = new App(null))
			{
				Assert.Contains("USB Connection Failed", app.Caption);
				Assert.True(app.Form.DemoMode);
				// Demo mode still fills every node slot, but no node has Messaging.
				Assert.All(app.Form.Nodes, delegate(NodeTS n) { Assert.NotNull(n); Assert.Null(n.Messaging); });
				Assert.Equal(26, app.Form.CurrentFloorplan);
			}
		}

		[Fact]
		public void ConnectsToTheSpeakersAndPicksTheirPlan()
		{
			// Speaker 1 holds a delay before its node is made
			Action<TSeriesApp> delay = delegate(TSeriesApp form)
			{
				// The change is hooked to Load, so the value 7 has to be read back from the
				// speaker rather than set by the form.
				form.Load += delegate { App.Field<Network>(form, "_Network").Speakers[0].ChangeValue(0xBEEF03, 1, 7); };
			};
			using (App app = new App("1:6,2:6,9:c", delay))
			{
				App.Pump(delegate { return app.Form.CurrentFloorplan == 3 && app.Value(1, 0xBEEF03, 1) == 7; });
				Assert.False(app.Form.DemoMode);
				Assert.Null(App.Field<object>(app.Form, "_ProgressBar"));
				NodeTS[] n = app.Form.Nodes;
				// Nodes 1, 2 and 9 take slots 0, 1 and 8, one below each number. Nodes 1 and 2
				// share a model, and node 9 has a different one.
				Assert.Equal(new bool[] { true, true, false, false, false, false, false, false, true, false },
					Array.ConvertAll(n, delegate(NodeTS node) { return node != null; }));
				Assert.Equal(n[0].Model, n[1].Model);
				Assert.NotEqual(n[0].Model, n[8].Model);

				// A node numbered outside the ten slots is ignored, as are its values
				App.Call(app.Form, "ReceiveDiscoInfo", (ushort)11, (byte)0, new GUID_BLOCK_TYPE(), 1024u, (byte)0, new IQNetAddress(65535), new IQNetAddress(11), (ushort)0, null);
				App.Call(app.Form, "ReceiveMultiSvGetInfo", new SV_DATA_VAL[] { new SV_DATA_VAL(1, eSvValueTypes.UBYTE, 9) }, new IQNetAddress(80), new IQNetAddress(11, 0x01BEEF00), (ushort)0);
			}
		}
		[Fact]
		public void SpeakersMatchingNoPlanShowTheBlankPlanUntilTheTimeOutGoesToDemoMode()
		{
			// Node 2 alone matches no plan, so the plan index stays -1 until the time-out of 2
			// sends the form to demo mode.
			using (App app = new App("2:6", delegate(TSeriesApp form) { form.Prefs._ConnectTimeOut = 2; }))
			{
				App.Pump(delegate { return app.Form.Nodes[1] != null; });
				Assert.Equal(-1, app.Form.CurrentFloorplan);
				Assert.Equal("", app.Caption);
				// The blank plan has no meters to open
				App.Call(App.Field<Button>(App.Field<Volume>(app.Form, "Volume"), "_Meters"), "OnClick", EventArgs.Empty);
				Assert.Null(App.Field<Meters>(app.Form, "_Meters"));
				App.Pump(delegate { return app.Form.DemoMode; });
				Assert.Contains("USB Connection Failed", app.Caption);
				Assert.Null(app.Network);
				Assert.Equal(26, app.Form.CurrentFloorplan);
			}
		}

		[Fact]
		public void PreferencesAreSavedOnClosingAndAppliedAtTheNextStart()
		{
			// Started from another working folder: the plans and preferences are in the program's own
			string path = Path.Combine(Application.StartupPath, "Preferences.xml"), saved, folder = Environment.CurrentDirectory;
			// With the working folder moved to the temp folder, relative paths would miss the
			// files, so Preferences.xml is read from Application.StartupPath.
			Environment.CurrentDirectory = Path.GetTempPath();
			try
			{
				using (App app = new App(null))
				{
					app.Form.Prefs._CurrentTheame = TSeriesApp.eTheames.White;
					App.Press(App.Field<CollapseExpand>(app.Form, "CollapseExpand"));
					app.Form.SelectDemoMode(true);
					app.Form.Location = new Point(40, 30);
					app.Form.Close();
					// Read right after Close, so the second App can be given exactly what the
					// first one saved.
					saved = File.ReadAllText(path);
				}

				// The second App's setup delegate writes the saved text back to the same path.
				using (App app = new App(null, delegate { File.WriteAllText(path, saved); }))
				{
					Assert.Equal("", app.Caption);
					Assert.True(app.Form.DemoMode);
					Assert.Equal(new Point(40, 30), app.Form.Location);
					// The White theme shows as (245, 245, 245) in the background image, and an EQ
					// width of 397 shows that the strip stayed expanded.
					Assert.Equal(Color.FromArgb(245, 245, 245).ToArgb(), ((Bitmap)app.Form.BackgroundImage).GetPixel(5, 5).ToArgb());
					Assert.Equal(397, App.Field<EQ>(app.Form, "EQ").Width);
				}
			}
			finally
			{
				// Restored in finally so that later cases run in the usual folder even after a
				// failure.
				Environment.CurrentDirectory = folder;
			}
		}

		private static void DeviceChange(TSeriesApp form, int code)
		{
			// Twelve bytes hold three 32-bit fields, the first being the header's own size, as the
			// Windows device-broadcast header begins.
			IntPtr header = Marshal.AllocHGlobal(12);
			Marshal.WriteInt32(header, 0, 12);
			Marshal.WriteInt32(header, 4, 6);
			Marshal.WriteInt32(header, 8, 0);
			// 0x0219 is WM_DEVICECHANGE. The event code goes in WParam and the header in LParam,
			// and the memory is freed after WndProc returns.
			App.Call(form, "WndProc", Message.Create(form.Handle, 0x0219, (IntPtr)code, header));
			Marshal.FreeHGlobal(header);
		}

		[Fact]
		public void DeviceRemovalGoesToDemoModeAndArrivalConnectsUnlessDemoModeWasChosen()
		{
			using (App app = App.Stereo())
			{
				// Removal (0x8004) drops the network and enters demo mode. Arrival (0x8000) leaves
				// demo mode, sets bDeviceArrival and leads back to plan 3.
				DeviceChange(app.Form, 0x8004);
				Assert.True(app.Form.DemoMode);
				Assert.Null(app.Network);
				Assert.False(App.Field<bool>(app.Form, "bDeviceArrival"));

				DeviceChange(app.Form, 0x8000);
				Assert.False(app.Form.DemoMode);
				Assert.True(App.Field<bool>(app.Form, "bDeviceArrival"));
				App.Pump(delegate { return app.Form.CurrentFloorplan == 3 && app.Form.Nodes[0].Messaging != null; });

				// Once demo mode is chosen, a removal followed by an arrival no longer reconnects.
				app.Form.SelectDemoMode(true);
				DeviceChange(app.Form, 0x8004);
				DeviceChange(app.Form, 0x8000);
				Assert.True(app.Form.DemoMode);
				Assert.Null(app.Network);
			}
		}

		[Fact]
		public void TheTraceWindowGetsTheMeterAndRMCFrames()
		{
			// Set before App is built and cleared in finally, so other cases do not run with
			// tracing on.
			Environment.SetEnvironmentVariable("IQ_TRACE", "1");
			try
			{
				using (App app = App.Stereo())
				{
					app.Speaker(1).FailCalibration();
					// Looks in the first control, a list box, of every open IQTrace window for an
					// item whose text contains name.
					Func<string, bool> traced = delegate(string name)
					{
						foreach (Form f in Application.OpenForms)
							if (f is IQTrace)
								foreach (object item in ((ListBox)f.Controls[0]).Items)
									if (item.ToString().Contains(name))
										return true;
						return false;
					};
					App.Pump(delegate { return traced("TSMSG_METERS") && traced("TSMSG_RMCSTATE"); });
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("IQ_TRACE", null);
			}
		}
	}
}
