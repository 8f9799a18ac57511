/*
 * Drives the main form's panels on a stereo App and checks each control's effect twice: at once
 * through app.Value, then by waiting in Held until the listed simulated speakers 1, 2 and 9 report
 * the same value. Button finds a floorplan push button by name and speaker. Held is also used by
 * the preset, RMC, sub and window tests. The last case starts App with null and checks only the
 * strip layout, the Prefs._Open flags and the overall collapse button.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class PanelTests
	{
		/// <summary>
		/// Scans only the form's direct Controls, so a button inside another container is not found
		/// and null comes back. Every PushButton whose name matches must carry a TSeriesApp.Speaker
		/// in Tag, or the cast throws.
		/// </summary>
		public static PushButton Button(TSeriesApp form, string name, TSeriesApp.eSpeakerID speaker)
		{
			foreach (Control c in form.Controls)
				if (c is PushButton && c.Name == name && ((TSeriesApp.Speaker)c.Tag).Def == speaker)
					return (PushButton)c;
			return null;
		}

		/// <summary>
		/// Each speaker of the set holds value at obj and id.
		/// </summary>
		public static void Held(App app, uint obj, ushort id, byte value, params int[] speakers)
		{
			// Array.TrueForAll is true for an empty array, so a call naming no speakers returns at
			// once. Otherwise App.Pump gets a condition that holds only once every listed speaker
			// reports value.
			App.Pump(delegate { return Array.TrueForAll(speakers, delegate(int n) { return app.Speaker(n).Value(obj, id) == value; }); });
		}

		[Fact]
		public void FloorplanSoloAndMuteReachTheModelsAndSpeakersAndMasterMuteFollows()
		{
			using (App app = App.Stereo())
			{
				PushButton solo = Button(app.Form, "Solo", TSeriesApp.eSpeakerID.Left);
				// Solo on the left speaker must turn its button amber and set 1 at id 1 on all
				// three speakers, not only the left one.
				App.Press(solo);
				Assert.Equal(PushButton.eImageState.Amber, solo.State);
				Assert.Equal(1, app.Value(2, 0xBEEF0D, 1));
				Held(app, 0xBEEF0D, 1, 1, 1, 2, 9);

				App.Press(Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Left));
				Assert.Equal(1, app.Value(1, 0xBEEF0D, 0));
				Assert.Equal(0, app.Value(2, 0xBEEF0D, 0));
				// Mute is per speaker: id 0 becomes 1 on speaker 1 only, while speakers 2 and 9
				// keep 0.
				Held(app, 0xBEEF0D, 0, 1, 1);
				Held(app, 0xBEEF0D, 0, 0, 2, 9);

				CheckBox master = App.Field<CheckBox>(App.Field<Volume>(app.Form, "Volume"), "_Mute");
				// The master Mute checkbox stays clear with two of the three speakers muted and is
				// checked only once Subwoofer1 completes the set.
				App.Press(Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Right));
				Assert.False(master.Checked);
				App.Press(Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Subwoofer1));
				Assert.True(master.Checked);
			}
		}

		[Fact]
		public void VolumeDimAndMuteAllReachEverySpeaker()
		{
			using (App app = App.Stereo())
			{
				Volume volume = App.Field<Volume>(app.Form, "Volume");
				App.Field<TrackBar>(volume, "_Level").Value = 100;
				App.Field<CheckBox>(volume, "_Dim").Checked = true;
				App.Field<CheckBox>(volume, "_Mute").Checked = true;
				// Node numbers 1, 2 and 9 are also cast straight to eSpeakerID for the button
				// lookup, so the loop relies on those numbers being the speaker IDs.
				foreach (int n in new int[] { 1, 2, 9 })
				{
					Assert.Equal(100, app.Value(n, 0xBEEF00, 1));
					Assert.Equal(1, app.Value(n, 0xBEEF00, 4));
					Assert.Equal(1, app.Value(n, 0xBEEF0D, 0));
					Assert.Equal(PushButton.eImageState.Red, Button(app.Form, "Mute", (TSeriesApp.eSpeakerID)n).State);
				}
				Held(app, 0xBEEF00, 1, 100, 1, 2, 9);
				Held(app, 0xBEEF00, 4, 1, 1, 2, 9);
				Held(app, 0xBEEF0D, 0, 1, 1, 2, 9);
			}
		}

		[Fact]
		public void SourceReachesEverySpeaker()
		{
			using (App app = App.Stereo())
			{
				App.Field<RadioButton[]>(App.Field<Source>(app.Form, "Source"), "_Inputs")[1].Checked = true;
				Assert.Equal(1, app.Value(9, 0xBEEF00, 0));
				Held(app, 0xBEEF00, 0, 1, 1, 2, 9);
			}
		}

		[Fact]
		public void EQOnAndItsFourValuesReachEverySpeakerAgainAndAgain()
		{
			using (App app = App.Stereo())
			{
				EQ eq = App.Field<EQ>(app.Form, "EQ");
				App.Field<CheckBox>(eq, "_On").Checked = true;
				Held(app, 0xBEEF01, 0, 1, 1, 2, 9);
				App.Field<NumericUpDown>(eq, "_HFGain").Value = 200;
				App.Field<NumericUpDown>(eq, "_LFCorner").Value = 30;
				App.Field<NumericUpDown>(eq, "_LFGain").Value = 100;
				// _HFGain is written a second time after the other fields, so the expected 201
				// shows that the last write wins.
				App.Field<NumericUpDown>(eq, "_HFGain").Value = 201;
				foreach (int n in new int[] { 1, 2, 9 })
					Assert.Equal(new long[] { 1, 30, 100, 201 }, new long[] { app.Value(n, 0xBEEF01, 0), app.Value(n, 0xBEEF01, 3), app.Value(n, 0xBEEF01, 4), app.Value(n, 0xBEEF01, 7) });
				Held(app, 0xBEEF01, 3, 30, 1, 2, 9);
				Held(app, 0xBEEF01, 4, 100, 1, 2, 9);
				Held(app, 0xBEEF01, 7, 201, 1, 2, 9);
				// A change of the EQ makes the file preset the current one
				Held(app, 0xBEEF0D, 13, 6, 1);
			}
		}

		[Fact]
		public void HFCornerGoesToTheSpeakersWith136AddedAndComesBackWithout()
		{
			using (App app = App.Stereo())
			{
				NumericUpDown corner = App.Field<NumericUpDown>(App.Field<EQ>(app.Form, "EQ"), "_HFCorner");
				// The control holds the corner without the offset. Here 4 goes out as 4 + 136 =
				// 140, and 150 changed on speaker 1 comes back as 150 - 136 = 14.
				corner.Value = 4;
				Assert.Equal(140, app.Value(2, 0xBEEF01, 6));
				Held(app, 0xBEEF01, 6, 140, 1, 2, 9);

				app.Speaker(1).ChangeValue(0xBEEF01, 6, 150);
				App.Pump(delegate { return corner.Value == 14; });
				Assert.Equal(150, app.Value(2, 0xBEEF01, 6));
			}
		}

		[Fact]
		public void CollapsingAndExpandingRepacksTheStripAndIsKept()
		{
			using (App app = new App(null))
			{
				TSeriesApp form = app.Form;
				CollapseExpand all = App.Field<CollapseExpand>(form, "CollapseExpand");
				Control eq = App.Field<EQ>(form, "EQ"), rmc = App.Field<RMC>(form, "RMC"), source = App.Field<Source>(form, "Source");
				// Snapshot of the strip: the overall button's Left, then Left and Width of EQ, RMC
				// and Source. Volume is not in it, though its flag is _Open[0].
				Func<int[]> strip = delegate { return new int[] { all.Left, eq.Left, eq.Width, rmc.Left, rmc.Width, source.Left, source.Width }; };
				// Collapsed, each panel is 15 wide and starts where the one before ends (654 + 15
				// = 669, 669 + 15 = 684), so the strip ends at 699.
				Assert.Equal(new int[] { 639, 654, 15, 669, 15, 684, 15 }, strip());

				App.Press(all);
				// Expanded, the strip keeps its right end at 699: 46 + 397 = 443, 443 + 157 = 600,
				// 600 + 99 = 699. The button moves to 31, 15 before EQ.
				Assert.Equal(new int[] { 31, 46, 397, 443, 157, 600, 99 }, strip());
				Assert.Equal(new bool[] { true, true, true, true }, form.Prefs._Open);
				Assert.Equal(CollapseExpand.eButtonState.Opened, all.ButtonState);

				App.Press(App.Field<RMC>(form, "RMC").ExpandCollapse);
				// Collapsing only RMC shifts everything before it right by 157 - 15 = 142 (31 to
				// 173), and the overall button shows Closed while any panel is closed.
				Assert.Equal(new int[] { 173, 188, 397, 585, 15, 600, 99 }, strip());
				Assert.False(form.Prefs._Open[2]);
				Assert.Equal(CollapseExpand.eButtonState.Closed, all.ButtonState);

				// RMC is reopened first so that only Volume's flag changes below. The overall
				// state returns to Opened once all four panels are open.
				App.Press(App.Field<RMC>(form, "RMC").ExpandCollapse);
				CollapseExpand volume = App.Field<Volume>(form, "Volume").ExpandCollapse;
				App.Press(volume);
				Assert.False(form.Prefs._Open[0]);
				Assert.Equal(CollapseExpand.eButtonState.Closed, all.ButtonState);
				App.Press(volume);
				Assert.True(form.Prefs._Open[0]);
				Assert.Equal(CollapseExpand.eButtonState.Opened, all.ButtonState);
				App.Press(all);
				Assert.Equal(new int[] { 639, 654, 15, 669, 15, 684, 15 }, strip());
				Assert.Equal(new bool[] { false, false, false, false }, form.Prefs._Open);
			}
		}
	}
}
