/*
 * Adds three product-specific frames to the generic messaging. Store and recall each carry a bank
 * and a preset, and the RMC button frame carries the button, its state and flags, all sent through
 * SendCustomMessage.
 */
using System;
using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Networking;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The T Series messages on top of the generic messaging: presets and the RMC button.
	/// </summary>
	public class TSMessaging : IQMessaging
	{
		public const ushort TSMSG_STORE = 0x9001;
		public const ushort TSMSG_RECALL = 0x9002;
		public const ushort TSMSG_RMCBUTTON = 0x9003;

		public TSMessaging(TSeriesApp app, IQConnection connection, AccessControlInfo access)
			: base(app, connection, access)
		{
		}

		public void SendRecall(ushort bank, ushort preset, IQNetAddress dest, IQNetAddress src)
		{
			// Only the low byte of each ushort is sent: bank 1 and preset 3 give {1, 3}, while a
			// bank of 258 would go out as 2.
			SendCustomMessage(TSMSG_RECALL, new byte[] { (byte)bank, (byte)preset }, dest, src);
		}

		public void SendStore(ushort bank, ushort preset, IQNetAddress dest, IQNetAddress src)
		{
			SendCustomMessage(TSMSG_STORE, new byte[] { (byte)bank, (byte)preset }, dest, src);
		}

		public void SendRMCButtonPressed(byte button, byte state, IQNetAddress dest, IQNetAddress src, byte flags)
		{
			SendCustomMessage(TSMSG_RMCBUTTON, new byte[] { button, state, flags }, dest, src);
		}
	}
}
