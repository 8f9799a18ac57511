// Stand-in for the maker's library (see README): the USB link. There is no device here; the setting
// USB_SPEAKERS (address:type pairs, e.g. "1:6,2:6,9:c") says which stand-in speakers are on the link.
// Unset or empty, no device is found.
using System;
using System.Collections.Generic;

namespace TELTANEX.VALRIBEX.Networking
{
	public class Network
	{
		public delegate void NetworkConnectionInactiveHandler(ushort ConnectionNum);
		public event NetworkConnectionInactiveHandler NetworkConnectionInactive;

		private readonly List<StandInSpeaker> _Speakers = new List<StandInSpeaker>();
		private IQMessaging _Gui;

		public void OpenUSBConnection(ushort vendorId, ushort productId, ushort address)
		{
			string setting = Environment.GetEnvironmentVariable("USB_SPEAKERS");
			if (String.IsNullOrEmpty(setting))
				throw new System.IO.IOException(String.Format("USB device {0:X4}:{1:X4} not found", vendorId, productId));

			foreach (string entry in setting.Split(','))
			{
				string[] pair = entry.Split(':');
				_Speakers.Add(new StandInSpeaker(this, UInt16.Parse(pair[0].Trim()), pair[1].Trim()));
			}
		}

		public IQConnection OpenGUIConnection(IQNetAddress address)
		{
			return new IQConnection(this, address);
		}

		public void CloseAllConnections()
		{
			Detach(_Gui);
			lock (_Speakers) _Speakers.Clear();
		}

		/// <summary>
		/// The stand-in speakers on the link, for a test to act on them as a person does on the hardware.
		/// </summary>
		public StandInSpeaker[] Speakers
		{
			get { lock (_Speakers) return _Speakers.ToArray(); }
		}

		/// <summary>
		/// The speakers a message to this node address reaches: 65535 reaches all.
		/// </summary>
		internal List<StandInSpeaker> SpeakersAt(ushort node)
		{
			return new List<StandInSpeaker>(Speakers).FindAll(delegate(StandInSpeaker s) { return node == 65535 || s.Address == node; });
		}

		internal void Attach(IQMessaging gui)
		{
			_Gui = gui;
			foreach (StandInSpeaker speaker in Speakers)
				speaker.Announce(gui);
		}

		internal void Detach(IQMessaging gui)
		{
			if (gui == null || gui != _Gui)
				return;
			_Gui = null;
			foreach (StandInSpeaker speaker in Speakers)
				speaker.Goodbye();
		}

		internal void Unplug(StandInSpeaker speaker)
		{
			lock (_Speakers) _Speakers.Remove(speaker);
			if (NetworkConnectionInactive != null)
				NetworkConnectionInactive(speaker.Address);
		}
	}
}
