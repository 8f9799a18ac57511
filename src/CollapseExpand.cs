using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A narrow strip with an arrow: pointing left while what it belongs to is open (a click
	/// closes it), right while it is closed.
	/// </summary>
	public class CollapseExpand : Control
	{
		public enum eButtonState
		{
			Opened,
			Closed
		}

		private eButtonState _ButtonState = eButtonState.Opened;

		public CollapseExpand()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			BackColor = SystemColors.ControlDark;
			Cursor = Cursors.Hand;
		}

		public eButtonState ButtonState
		{
			get { return _ButtonState; }
			set
			{
				_ButtonState = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = Width / 2, y = Height / 2;
			Point[] arrow = _ButtonState == eButtonState.Opened
				? new Point[] { new Point(x + 3, y - 5), new Point(x + 3, y + 5), new Point(x - 3, y) }
				: new Point[] { new Point(x - 3, y - 5), new Point(x - 3, y + 5), new Point(x + 3, y) };
			e.Graphics.FillPolygon(Brushes.White, arrow);
		}
	}
}
