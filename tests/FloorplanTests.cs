/*
 * Drives the main form's floor plan through the test harness: cycling plans with the arrow
 * pictures, the tooltip over a speaker, opening speaker windows by a click, choosing a plan from
 * the nodes present, and the order of a plan's speakers. Most tests start from App.Stereo, which
 * has nodes 1, 2 and 9 and plan 3 chosen. Node address n is found at index n - 1 of Nodes and
 * Forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TELTANEX.DRADETIA.TSeries.Tests
{
	public class FloorplanTests
	{
		/// <summary>
		/// Only controls placed directly on the form are searched, not those nested inside other
		/// controls.
		/// </summary>
		private static List<PushButton> Buttons(TSeriesApp form, string name)
		{
			List<PushButton> buttons = new List<PushButton>();
			foreach (Control c in form.Controls)
				if (c is PushButton && c.Name == name)
					buttons.Add((PushButton)c);
			return buttons;
		}

		[Fact]
		public void ArrowsStepThroughAllPlansAndWrapWithButtonsForEachSpeaker()
		{
			using (App app = App.Stereo())
			{
				TSeriesApp.Floorplan[] plans = App.Field<TSeriesApp.Floorplan[]>(app.Form, "_Floorplans");
				for (int step = 1; step <= plans.Length; step++)
				{
					App.Press(App.Field<PictureBox>(app.Form, "RightArrow"));
					// Stereo starts on plan 3, so after each press the index is (3 + step) mod the
					// plan count. With 10 plans, for example, the 7th press gives 0.
					TSeriesApp.Floorplan plan = plans[(3 + step) % plans.Length];
					Assert.Equal((3 + step) % plans.Length, app.Form.CurrentFloorplan);
					Assert.Equal(plan.Name, App.Field<Label>(app.Form, "FloorplanName").Text);
					foreach (string name in new string[] { "Solo", "Mute" })
					{
						List<PushButton> buttons = Buttons(app.Form, name);
						Assert.Equal(plan.Speakers.Length, buttons.Count);
						foreach (PushButton button in buttons)
							Assert.Equal(app.Form.Nodes[(int)((TSeriesApp.Speaker)button.Tag).Def - 1] != null, button.Enabled);
					}
				}
				// After the full round the plan is 3 again, so four left presses give 2, 1 and 0,
				// then wrap to the last plan; the loop marks that last step as -1.
				for (int plan = 2; plan >= -1; plan--)
				{
					App.Press(App.Field<PictureBox>(app.Form, "LeftArrow"));
					Assert.Equal(plan == -1 ? plans.Length - 1 : plan, app.Form.CurrentFloorplan);
				}
			}
		}

		[Fact]
		public void HoverShowsTheSpeakersNameAndItsDelayInTheChosenUnit()
		{
			using (App app = App.Stereo())
			{
				ToolTip tip = App.Field<ToolTip>(app.Form, "_ToolTip");
				Func<string> hover = delegate
				{
					// Moving to an empty spot first clears the tip, so the move over Left Front
					// must set it again.
					App.Call(app.Form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 500, 400, 0));
					Assert.Equal("", tip.GetToolTip(app.Form));
					App.Call(app.Form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 160, 190, 0));
					return tip.GetToolTip(app.Form);
				};
				Assert.Equal("Left Front", hover());

				app.Speaker(1).ChangeValue(0xBEEF03, 1, 3);
				App.Pump(delegate { return app.Value(1, 0xBEEF03, 1) == 3; });
				app.Form.Prefs._ShowSpeakerInfo = true;
				// The same stored 3 reads as 1.13 ft, 0.34 m or 1.00 ms, depending on the chosen
				// unit.
				Assert.Equal("Left Front   Delay: 1.13 ft", hover());
				app.Form.Prefs._DelayUnits = TSeriesApp.eUnits.Meters;
				Assert.Equal("Left Front   Delay: 0.34 m", hover());
				app.Form.Prefs._DelayUnits = TSeriesApp.eUnits.MSec;
				Assert.Equal("Left Front   Delay: 1.00 ms", hover());
			}
		}

		/// <summary>
		/// The pointer comes onto the speaker and clicks it.
		/// </summary>
		public static void Open(TSeriesApp form, int x, int y)
		{
			App.Call(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
			App.Press(form, x, y);
		}

		[Fact]
		public void ClickingASpeakerOpensItsWindowUntilCloseFrom()
		{
			using (App app = App.Stereo())
			{
				Open(app.Form, 160, 190);
				Open(app.Form, 400, 130);
				// The window for (160, 190) is at Forms[0] and the one for (400, 130) at Forms[8],
				// the slots of nodes 1 and 9.
				Form left = app.Form.Forms[0];
				Assert.IsType<Spkr>(left);
				Assert.Equal("Left Front", left.Text);
				Assert.IsType<Sub>(app.Form.Forms[8]);
				Assert.Equal("Subwoofer 1", app.Form.Forms[8].Text);

				// Solo and mute there and on the plan follow each other
				App.Press(PanelTests.Button(app.Form, "Solo", TSeriesApp.eSpeakerID.Left));
				Assert.Equal(PushButton.eImageState.Amber, App.Field<PushButton>(left, "_Solo").State);
				App.Press(App.Field<PushButton>(left, "_Mute"));
				Assert.Equal(PushButton.eImageState.Red, PanelTests.Button(app.Form, "Mute", TSeriesApp.eSpeakerID.Left).State);
				PanelTests.Held(app, 0xBEEF0D, 0, 1, 1);

				app.Form.CloseForm(left);
				Assert.Null(app.Form.Forms[0]);
				Open(app.Form, 160, 190);
				// Once closed, the slot is empty, and a click builds a new window.
				Assert.NotSame(left, app.Form.Forms[0]);
			}
		}

		[Fact]
		public void FindFloorplanNeedsTheExactSetOfSpeakers()
		{
			using (App app = new App(null))
			{
				NodeTS[] nodes = app.Form.Nodes;
				// Keeping only nodes 1, 2 and 9 (the Stereo set) must give plan 3.
				for (int i = 0; i < nodes.Length; i++)
					if (i != 0 && i != 1 && i != 8)
						nodes[i] = null;
				App.Call(app.Form, "FindFloorplan");
				Assert.Equal(3, app.Form.CurrentFloorplan);
				Assert.True(App.Field<bool>(app.Form, "_ValidConfig"));

				// Left, Right and Subwoofer 2: three speakers, but no plan has them
				nodes[8] = null;
				nodes[9] = new NodeTS(12, 10, false, null);
				App.Call(app.Form, "FindFloorplan");
				// A set that matches no plan still yields index 26 here, but the configuration is
				// marked invalid.
				Assert.Equal(26, app.Form.CurrentFloorplan);
				Assert.False(App.Field<bool>(app.Form, "_ValidConfig"));

				using (ConnectProgress progress = new ConnectProgress(30))
				{
					// While a progress bar is set, no plan is picked. The field is cleared before
					// the using block disposes the bar.
					App.SetField(app.Form, "_ProgressBar", progress);
					App.Call(app.Form, "FindFloorplan");
					Assert.Equal(-1, app.Form.CurrentFloorplan);
					App.SetField(app.Form, "_ProgressBar", null);
				}
			}
		}

		[Fact]
		public void FloorplanSortsItsSpeakersByID()
		{
			Point p = new Point(0, 0);
			TSeriesApp.Speaker[] speakers = new TSeriesApp.Speaker[] {
				new TSeriesApp.Speaker(p, p, new Point[] { p }, p, TSeriesApp.eSpeakerID.Subwoofer1),
				new TSeriesApp.Speaker(p, p, new Point[] { p }, p, TSeriesApp.eSpeakerID.Left),
				new TSeriesApp.Speaker(p, p, new Point[] { p }, p, TSeriesApp.eSpeakerID.Center) };
			TSeriesApp.Floorplan plan = new TSeriesApp.Floorplan("LC Sub", "Floorplans/Lcr", speakers, p, true);
			// The speakers, given in the order Subwoofer1, Left, Center, come back in eSpeakerID
			// order.
			Assert.Equal(new TSeriesApp.eSpeakerID[] { TSeriesApp.eSpeakerID.Left, TSeriesApp.eSpeakerID.Center, TSeriesApp.eSpeakerID.Subwoofer1 },
				Array.ConvertAll(plan.Speakers, delegate(TSeriesApp.Speaker s) { return s.Def; }));
		}
	}
}
