/*
 * A small square control painted from its State. Each set of State repaints it, and a disabled
 * button draws dim grey whatever its state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A small square button that shows its state by its colour: grey, amber (solo) or red (mute).
	/// </summary>
	public class PushButton : Control
	{
		public enum eImageState
		{
			Unpressed,
			Amber,
			Red
		}

		public enum eImageSize
		{
			Small
		}

		private eImageState _State = eImageState.Unpressed;
		private eImageSize _ButtonSize = eImageSize.Small;

		public PushButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		public eImageState State
		{
			get { return _State; }
			set
			{
				_State = value;
				Invalidate();
			}
		}

		public eImageSize ButtonSize
		{
			get { return _ButtonSize; }
			set { _ButtonSize = value; }
		}

		/// <summary>
		/// Enabled is checked first, so a disabled solo or mute never shows amber or red. The fill
		/// and the border both use Width - 1 and Height - 1, so the one-pixel outline stays inside
		/// the control.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Color color = Color.Silver;
			if (!Enabled)
				color = Color.DimGray;
			else if (_State == eImageState.Amber)
				color = Color.Orange;
			else if (_State == eImageState.Red)
				color = Color.Red;

			using (SolidBrush brush = new SolidBrush(color))
				e.Graphics.FillRectangle(brush, 0, 0, Width - 1, Height - 1);
			e.Graphics.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);
		}
	}
}
