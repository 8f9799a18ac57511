/*
 * Counts Windows Forms timer ticks, one a second, on a progress bar whose maximum is the given
 * number of seconds, and raises TimeOut when the bar is full. Closing the form stops and disposes
 * the timer, so no tick arrives afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// Shown while the program looks for speakers; a step a second, and TimeOut at the end.
	/// </summary>
	public class ConnectProgress : Form
	{
		public delegate void ProgressTimeOutHandler();
		public event ProgressTimeOutHandler TimeOut;

		private ProgressBar _Progress = new ProgressBar();
		private Timer _Timer = new Timer();

		public ConnectProgress(uint seconds)
		{
			Text = "Connecting";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(260, 70);

			Label label = new Label();
			label.Text = "Looking for speakers...";
			label.Location = new Point(12, 12);
			label.Size = new Size(236, 18);
			Controls.Add(label);

			_Progress.Location = new Point(12, 36);
			_Progress.Size = new Size(236, 20);
			_Progress.Minimum = 0;
			// The seconds are clamped so a very large uint can't turn negative in the cast to int.
			_Progress.Maximum = (int)Math.Min(seconds, (uint)int.MaxValue);
			_Progress.Step = 1;
			Controls.Add(_Progress);

			_Timer.Interval = 1000;
			_Timer.Tick += new EventHandler(Timer_Tick);
			_Timer.Start();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_Timer.Stop();
			_Timer.Dispose();
			base.OnFormClosed(e);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// With 10 seconds, the tenth tick brings the value to 10 and raises TimeOut. With 0
			// seconds, the first tick raises it at once. The timer is stopped before raising, so
			// TimeOut fires once.
			if (_Progress.Value < _Progress.Maximum)
				_Progress.PerformStep();

			if (_Progress.Value >= _Progress.Maximum)
			{
				_Timer.Stop();
				if (TimeOut != null)
					TimeOut();
			}
		}
	}
}
