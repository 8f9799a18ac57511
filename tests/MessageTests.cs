using System;
using System.Collections;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class MessageTests
	{
		[Fact]
		public void ValuesFromTheSpeakersReachThePanelsAndWindowsByObject()
		{
			using (App app = App.Stereo())
			{
				FloorplanTests.Open(app.Form, 400, 130);
				app.Speaker(1).ChangeValue(0xBEEF00, 0, 1);
				app.Speaker(1).ChangeValue(0xBEEF01, 7, 99);
				app.Speaker(1).ChangeValue(0xBEEF0D, 2, 1);
				app.Speaker(9).ChangeValue(0xBEEF0A, 1, 1);
				// The pump waits for speaker 9's change, the last one sent.
				App.Pump(delegate { return App.Field<Label>(app.Form.Forms[8], "_Polarity").Text == "1"; });
				Assert.True(App.Field<RadioButton[]>(App.Field<Source>(app.Form, "Source"), "_Inputs")[1].Checked);
				Assert.Equal(99, App.Field<NumericUpDown>(App.Field<EQ>(app.Form, "EQ"), "_HFGain").Value);
				// Speaker 1 reported this value, yet it is read from node 9's model.
				Assert.Equal(99, app.Value(9, 0xBEEF01, 7));
				Assert.Equal(PushButton.eImageState.Amber, PanelTests.Button(app.Form, "Solo", TSeriesApp.eSpeakerID.Right).State);
			}
		}

		[Fact]
		public void AnUnpluggedSpeakerLeavesAndThePlanIsPickedAgain()
		{
			using (App app = App.Stereo())
			{
				FloorplanTests.Open(app.Form, 630, 190);
				app.Speaker(2).Unplug();
				App.Pump(delegate { return app.Form.Nodes[1] == null; });
				Assert.Null(app.Form.Forms[1]);
				// With node 2 gone, its window is closed and plan 1 is chosen.
				Assert.Equal(1, app.Form.CurrentFloorplan);
			}
		}

		[Fact]
		public void QueuedChangesOfTheSameVariableAndTargetAreCoalesced()
		{
			using (App app = new App(null))
			{
				Action<ushort, byte, ushort> queue = delegate(ushort id, byte val, ushort target)
				{
					app.Form.UpdateSV(new SV_DATA_VAL(id, eSvValueTypes.Byte, val), target, 0x01BEEF00);
				};
				queue(1, 10, 0xffff);
				// A later change to the same id and target replaces the earlier one, while target
				// 2 is kept apart, leaving 20, 30 and 40.
				queue(1, 20, 0xffff);
				queue(1, 30, 2);
				queue(4, 40, 0xffff);
				ArrayList list = App.Field<ArrayList>(app.Form, "_SVUpdateList");
				Assert.Equal(new byte[] { 20, 30, 40 }, Array.ConvertAll(list.ToArray(), delegate(object update) { return App.Field<SV_DATA_VAL>(update, "data").Val; }));
			}
		}
	}
}
