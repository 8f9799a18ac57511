/*
 * Builds the subwoofer set-up window on top of Spkr: group boxes of read-only value labels and
 * 0–255 number boxes, filled from the node's stored values once every control exists. Each Update
 * method reads one or two values with ReadValue and shows them, leaving the control as it was when
 * no value is returned. Values written from the node go in with _Updating set, so the change
 * handlers only pass the user's own edits on to the TSeriesApp methods. AGC and limiter edits each
 * refresh the other group afterwards, because the two groups read some of the same stored values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The set-up window of a subwoofer: what Spkr shows, plus bass management, the inputs, AGC,
	/// peak stop and limiter.
	/// </summary>
	public class Sub : Spkr
	{
		/// <summary>
		/// Number of limiter boxes; FillPeakStopAndLimiter fills them from ids 0 to 4 of 0xBEEF0B.
		/// </summary>
		private const int LIMITER_COUNT = 5;

		// Labels in the order of NodeTS.eAGCValues and NodeTS.ePeakStopValues
		private static readonly string[] _AGCNames = new string[] {
			"On:", "Threshold:", "Attack:", "Release:", "Preamp drive:", "Prime gain:"};
		/// <summary>
		/// The constructor indexes these arrays by row, so each one needs at least as many entries
		/// as it builds boxes (Vcl peak-stop rows, one AGC row per eAGCValues member), or it throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static readonly string[] _PeakStopNames = new string[] {"On:", "Threshold:"};

		private CheckBox _BMOn;
		private NumericUpDown _Crossover;
		private NumericUpDown _SubTrim;
		private NumericUpDown _LFELowPass;
		private Label _LFEGain;
		private Label _DigitalInput;
		private Label _InputChannel;
		private Label _Polarity;
		private Label _RMCPolarity;
		/// <summary>
		/// Indexed by the eAGCValues, ePeakStopValues and limiter row numbers, which are also the
		/// ids the boxes are filled from.
		/// </summary>
		private NumericUpDown[] _AGC;
		private NumericUpDown[] _PeakStop;
		private NumericUpDown[] _Limiter;
		// Set while a value from the node is shown, so the controls' events send nothing back
		private bool _Updating;

		public Sub(TSeriesApp app, NodeTS node) : base(app, node, "Sub")
		{
			ClientSize = new Size(672, 364);

			// Value rows are 21 px apart from y 20, so the fifth row (row 4) sits at y 104, inside
			// the 128 px height.
			GroupBox inputs = AddGroup("Inputs", 8, 196, 240, 128);
			_LFEGain = AddShown(inputs, "LFE gain:", 0);
			_DigitalInput = AddShown(inputs, "Digital input:", 1);
			_InputChannel = AddShown(inputs, "Input channel:", 2);
			_Polarity = AddShown(inputs, "Polarity:", 3);
			_RMCPolarity = AddShown(inputs, "RMC polarity:", 4);

			GroupBox bm = AddGroup("Bass management", 256, 4, 200, 124);
			_BMOn = new CheckBox();
			_BMOn.Text = "On";
			_BMOn.Location = new Point(8, 18);
			_BMOn.AutoSize = true;
			_BMOn.CheckedChanged += new EventHandler(BMOn_CheckedChanged);
			bm.Controls.Add(_BMOn);
			// Row 0 is taken by the On box at y 18, so the numbers start at row 1.
			_Crossover = AddNumber(bm, "Crossover:", 1, new EventHandler(Crossover_ValueChanged));
			_SubTrim = AddNumber(bm, "Sub trim:", 2, new EventHandler(SubTrim_ValueChanged));
			_LFELowPass = AddNumber(bm, "LFE low-pass:", 3, new EventHandler(LFELowPass_ValueChanged));

			// The height gives 24 px per box plus 28 for the caption and margins; two rows give
			// 76, and the last box then runs from y 42 to 62.
			GroupBox peakStop = AddGroup("Peak stop", 256, 132, 200, 28 + 24 * (int)NodeTS.ePeakStopValues.Vcl);
			_PeakStop = new NumericUpDown[(int)NodeTS.ePeakStopValues.Vcl];
			for (int i = 0; i < _PeakStop.Length; i++)
				_PeakStop[i] = AddNumber(peakStop, _PeakStopNames[i], i, new EventHandler(PeakStop_ValueChanged));

			// One box per member of eAGCValues, filled in enum order.
			_AGC = new NumericUpDown[Enum.GetValues(typeof(NodeTS.eAGCValues)).Length];
			GroupBox agc = AddGroup("AGC", 464, 4, 200, 28 + 24 * _AGC.Length);
			for (int i = 0; i < _AGC.Length; i++)
				_AGC[i] = AddNumber(agc, _AGCNames[i], i, new EventHandler(AGC_ValueChanged));

			// The limiter group starts 4 px below the AGC group, so its place follows the AGC
			// height: six AGC rows give a height of 172 and a bottom at 176, so the limiter sits
			// at y 180 with a height of 148 and ends at 328, inside the 364 px client height.
			GroupBox limiter = AddGroup("Limiter", 464, agc.Bottom + 4, 200, 28 + 24 * LIMITER_COUNT);
			_Limiter = new NumericUpDown[LIMITER_COUNT];
			for (int i = 0; i < _Limiter.Length; i++)
				_Limiter[i] = AddNumber(limiter, "Limiter " + (i + 1) + ":", i, new EventHandler(Limiter_ValueChanged));

			// Bass management on/off is kept on the first node
			UpdateBMOnOff(app.Nodes[0] != null ? app.Nodes[0] : node);
			// These reads run only after all groups are built, because each one writes into a
			// control made above.
			UpdateBMCrossover(node);
			UpdateSubTrim(node);
			UpdateLFELowPass(node);
			UpdateLFEGain(node);
			UpdateDigitalInputAssignment(node);
			UpdateInputChannel(node);
			UpdatePolarity(node);
			UpdateRMCPolarity(node);
			Update_AGC_Values(node);
			FillPeakStopAndLimiter(node);
		}

		/// <summary>
		/// Any nonzero value at id 0 checks the box. _Updating keeps BMOn_CheckedChanged from
		/// sending the shown state back to the app.
		/// </summary>
		public void UpdateBMOnOff(NodeTS node)
		{
			long val;
			if (!ReadValue(node, 0xBEEF04, 0, out val))
				return;
			_Updating = true;
			_BMOn.Checked = (val != 0);
			_Updating = false;
		}

		public void UpdateDigitalInputAssignment(NodeTS node)
		{
			ShowValue(_DigitalInput, node, 0xBEEF00, 5);
		}

		public void UpdateLFEGain(NodeTS node)
		{
			ShowValue(_LFEGain, node, 0xBEEF00, 10);
		}

		public void UpdateSubTrim(NodeTS node)
		{
			SetNumber(_SubTrim, node, 0xBEEF00, 11);
		}

		/// <summary>
		/// The label changes only when both ids 12 and 13 can be read; values 3 and 4 show "3 / 4".
		/// </summary>
		public void UpdateInputChannel(NodeTS node)
		{
			long first, second;
			if (ReadValue(node, 0xBEEF00, 12, out first) && ReadValue(node, 0xBEEF00, 13, out second))
				_InputChannel.Text = first + " / " + second;
		}

		public void UpdateBMCrossover(NodeTS node)
		{
			SetNumber(_Crossover, node, 0xBEEF04, 2);
		}

		public void UpdatePolarity(NodeTS node)
		{
			ShowValue(_Polarity, node, 0xBEEF0A, 1);
		}

		public void UpdateRMCPolarity(NodeTS node)
		{
			ShowValue(_RMCPolarity, node, 0xBEEF0D, 18);
		}

		public void UpdateLFELowPass(NodeTS node)
		{
			SetNumber(_LFELowPass, node, 0xBEEF0E, 2);
		}

		/// <summary>
		/// The values before DspPreampDrive come from 0xBEEF0F; the preamp drive and prime gain are
		/// kept at id 2 of 0xBEEF0B and 0xBEEF0C, where TSeriesApp.AGC_changed stores them.
		/// </summary>
		public void Update_AGC_Values(NodeTS node)
		{
			// Relies on each eAGCValues member before DspPreampDrive having the same number as its
			// id in 0xBEEF0F.
			for (int i = 0; i < (int)NodeTS.eAGCValues.DspPreampDrive; i++)
				SetNumber(_AGC[i], node, 0xBEEF0F, (ushort)i);
			SetNumber(_AGC[(int)NodeTS.eAGCValues.DspPreampDrive], node, 0xBEEF0B, 2);
			SetNumber(_AGC[(int)NodeTS.eAGCValues.DspPreampPrimeGen], node, 0xBEEF0C, 2);
		}

		/// <summary>
		/// Limiter box 3 reads id 2 of 0xBEEF0B, the same stored value that the preamp drive box
		/// shows.
		/// </summary>
		private void FillPeakStopAndLimiter(NodeTS node)
		{
			for (int i = 0; i < _PeakStop.Length; i++)
				SetNumber(_PeakStop[i], node, 0xBEEF0C, (ushort)i);
			for (int i = 0; i < _Limiter.Length; i++)
				SetNumber(_Limiter[i], node, 0xBEEF0B, (ushort)i);
		}

		private GroupBox AddGroup(string text, int x, int y, int width, int height)
		{
			GroupBox group = new GroupBox();
			group.Text = text;
			group.Location = new Point(x, y);
			group.Size = new Size(width, height);
			Controls.Add(group);
			return group;
		}

		/// <summary>
		/// Puts the caption at x 8 and an empty value label at x 110 on the same row, and returns
		/// the value label so the Update methods can write into it.
		/// </summary>
		private Label AddShown(GroupBox group, string text, int row)
		{
			AddLabel(group, text, 8, 20 + 21 * row);
			return AddLabel(group, "", 110, 20 + 21 * row);
		}

		/// <summary>
		/// Each box sits 72 px in from the group's right edge; in a 200 px group it covers x 128 to
		/// 192. Its label is placed 4 px lower than the box so the text lines up with the box's
		/// text.
		/// </summary>
		private NumericUpDown AddNumber(GroupBox group, string text, int row, EventHandler handler)
		{
			AddLabel(group, text, 8, 22 + 24 * row);
			NumericUpDown number = new NumericUpDown();
			number.Minimum = 0;
			number.Maximum = 255;
			number.Location = new Point(group.Width - 72, 18 + 24 * row);
			number.Size = new Size(64, 20);
			number.ValueChanged += handler;
			group.Controls.Add(number);
			return number;
		}

		/// <summary>
		/// On no value, the label keeps its old text.
		/// </summary>
		private static void ShowValue(Label label, NodeTS node, uint obj, ushort id)
		{
			long val;
			if (ReadValue(node, obj, id, out val))
				label.Text = val.ToString();
		}

		/// <summary>
		/// Shows the node's value clamped to the control's range, without sending it back.
		/// </summary>
		private void SetNumber(NumericUpDown number, NodeTS node, uint obj, ushort id)
		{
			long val;
			if (!ReadValue(node, obj, id, out val))
				return;
			// Clamps to 0–255 first, because NumericUpDown throws ArgumentOutOfRangeException when
			// Value is outside its range: 300 shows as 255, and -5 shows as 0.
			decimal d = Math.Max(number.Minimum, Math.Min(number.Maximum, (decimal)val));
			_Updating = true;
			number.Value = d;
			_Updating = false;
		}

		private static int[] Values(NumericUpDown[] numbers)
		{
			// Gives the boxes' values as ints in row order, for the TSeriesApp methods that take a
			// whole group at once.
			int[] vals = new int[numbers.Length];
			for (int i = 0; i < numbers.Length; i++)
				vals[i] = (int)numbers[i].Value;
			return vals;
		}

		private void BMOn_CheckedChanged(object sender, EventArgs e)
		{
			if (!_Updating)
				_App.BMOnOffChanged(_BMOn.Checked ? 1u : 0u);
		}

		private void Crossover_ValueChanged(object sender, EventArgs e)
		{
			if (!_Updating)
				_App.BMXOChanged((uint)_Crossover.Value);
		}

		private void SubTrim_ValueChanged(object sender, EventArgs e)
		{
			if (!_Updating)
				_App.SubTrimChanged((uint)_SubTrim.Value);
		}

		private void LFELowPass_ValueChanged(object sender, EventArgs e)
		{
			if (!_Updating)
				_App.LFELowPassChanged((uint)_LFELowPass.Value);
		}

		// The preamp drive shares id 2 of 0xBEEF0B with the third limiter value, so after a change
		// of either the other is shown again from the node.
		private void AGC_ValueChanged(object sender, EventArgs e)
		{
			if (_Updating)
				return;
			// Always sends the whole AGC group, not only the box that changed.
			_App.AGC_changed(Values(_AGC), _Node);
			// The refresh writes each box under _Updating, so it does not start
			// Limiter_ValueChanged or PeakStop_ValueChanged and cannot loop back here.
			FillPeakStopAndLimiter(_Node);
		}

		private void PeakStop_ValueChanged(object sender, EventArgs e)
		{
			if (!_Updating)
				_App.Pkstop_changed(Values(_PeakStop), _Node);
		}

		private void Limiter_ValueChanged(object sender, EventArgs e)
		{
			if (_Updating)
				return;
			_App.Limiter1_changed(Values(_Limiter), _Node);
			// The AGC boxes are written under _Updating, so AGC_ValueChanged does not run and send
			// them again.
			Update_AGC_Values(_Node);
		}
	}
}
