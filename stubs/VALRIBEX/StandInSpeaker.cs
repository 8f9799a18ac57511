// Stand-in for the speakers on the USB link (see README): a device that is not rebuilt. Each one holds
// the values set on it (by object and id, 0 until set) and answers from them; it stores and recalls
// numbered presets. Node 1 sends the meter frames and runs the room-mode calibration. The public
// members are what a person does to the hardware.
using System.Collections.Generic;
using System.Threading;

namespace TELTANEX.VALRIBEX.Networking
{
	public class StandInSpeaker
	{
		// The product's messages, as its program sends and reads them
		private const ushort METERS = 0x900D, RMC_STATE = 0x900E, STORE = 0x9001, RECALL = 0x9002, RMC_BUTTON = 0x9003;
		private const byte RMC_NOT_ENABLED = 0, RMC_RUNNING = 1, RMC_STARTUP_FAILED = 2, RMC_START_BUTTON = 39;
		private const uint GLOBAL = 0xBEEF00, STATES = 0xBEEF0D;
		private const ushort VOLUME = 1, MUTE = 0, RMC = 12, PRESET = 13;
		private const byte RMC_CALIBRATED = 1;
		private const int METER_COUNT = 14, METER_PERIOD = 250;

		private readonly Network _Network;
		public readonly ushort Address;
		public readonly string Type;
		private readonly Dictionary<uint, Dictionary<ushort, byte>> _Values = new Dictionary<uint, Dictionary<ushort, byte>>();
		private readonly Dictionary<int, Dictionary<uint, Dictionary<ushort, byte>>> _Presets = new Dictionary<int, Dictionary<uint, Dictionary<ushort, byte>>>();
		private IQMessaging _Gui;
		private Timer _Meters;

		internal StandInSpeaker(Network network, ushort address, string type)
		{
			_Network = network;
			Address = address;
			Type = type;
		}

		/// <summary>
		/// The value this speaker holds for an object (b3 of the address is the virtual device and is
		/// ignored) and id.
		/// </summary>
		public byte Value(uint obj, ushort id)
		{
			lock (_Values)
			{
				Dictionary<ushort, byte> values;
				byte value;
				if (_Values.TryGetValue(obj & 0xFFFFFF, out values) && values.TryGetValue(id, out value))
					return value;
				return 0;
			}
		}

		private void Hold(uint obj, ushort id, byte value)
		{
			lock (_Values)
			{
				Dictionary<ushort, byte> values;
				if (!_Values.TryGetValue(obj & 0xFFFFFF, out values))
					_Values[obj & 0xFFFFFF] = values = new Dictionary<ushort, byte>();
				values[id] = value;
			}
		}

		#region The hardware

		/// <summary>
		/// Someone pulls the speaker's cable.
		/// </summary>
		public void Unplug()
		{
			Goodbye();
			_Network.Unplug(this);
		}

		/// <summary>
		/// Someone presses RMC on the speaker's front panel (node 1): the program is told that RMC is not
		/// enabled from it, and the calibration runs.
		/// </summary>
		public void PressRMC()
		{
			Frame(RMC_STATE, IQNetHeader.INFO, new byte[] { RMC_NOT_ENABLED });
			Calibrate();
		}

		/// <summary>
		/// The calibration cannot start (no microphone, say).
		/// </summary>
		public void FailCalibration()
		{
			Frame(RMC_STATE, IQNetHeader.INFO, new byte[] { RMC_STARTUP_FAILED });
		}

		/// <summary>
		/// Someone changes a value on the speaker itself; it reports the change.
		/// </summary>
		public void ChangeValue(uint obj, ushort id, byte value)
		{
			Hold(obj, id, value);
			Report(obj, new SV_DATA_VAL[] { new SV_DATA_VAL(id, eSvValueTypes.UBYTE, value) });
		}

		#endregion

		#region The link

		internal void Announce(IQMessaging gui)
		{
			_Gui = gui;
			gui.DeliverDisco(Address);
			if (Address == 1 && _Meters == null)
				_Meters = new Timer(SendMeters, null, METER_PERIOD, METER_PERIOD);
		}

		internal void Goodbye()
		{
			_Gui = null;
			if (_Meters != null)
			{
				_Meters.Dispose();
				_Meters = null;
			}
		}

		internal void GetAttributes(IQMessaging gui)
		{
			gui.DeliverAttributes(new ATTRIB_DATA[] { new ATTRIB_DATA(0, Type) }, new IQNetAddress(Address));
		}

		internal void Set(uint obj, SV_DATA_VAL[] svs)
		{
			foreach (SV_DATA_VAL sv in svs)
				Hold(obj, sv.ID, sv.Val);
		}

		internal void Get(IQMessaging gui, uint obj, ushort[] ids)
		{
			SV_DATA_VAL[] svs = new SV_DATA_VAL[ids.Length];
			for (int i = 0; i < ids.Length; i++)
				svs[i] = new SV_DATA_VAL(ids[i], eSvValueTypes.UBYTE, Value(obj, ids[i]));
			gui.DeliverSvs(svs, new IQNetAddress(Address, obj), true);
		}

		internal void Custom(IQMessaging gui, ushort method, byte[] payload)
		{
			if (method == STORE)
				Store(payload[1]);
			else if (method == RECALL)
			{
				// Node 1 recalls the preset on the whole chain
				foreach (StandInSpeaker speaker in _Network.SpeakersAt(Address == 1 ? (ushort)65535 : Address))
					speaker.Recall(payload[1]);
			}
			else if (method == RMC_BUTTON && payload[0] == RMC_START_BUTTON && Address == 1)
				Calibrate();
		}

		#endregion

		private void Store(int preset)
		{
			lock (_Values)
			{
				Dictionary<uint, Dictionary<ushort, byte>> copy = new Dictionary<uint, Dictionary<ushort, byte>>();
				foreach (KeyValuePair<uint, Dictionary<ushort, byte>> obj in _Values)
					copy[obj.Key] = new Dictionary<ushort, byte>(obj.Value);
				_Presets[preset] = copy;
			}
		}

		/// <summary>
		/// Restores the values of a stored preset, makes it the current preset, and reports what changed.
		/// </summary>
		private void Recall(int preset)
		{
			Dictionary<uint, List<SV_DATA_VAL>> changed = new Dictionary<uint, List<SV_DATA_VAL>>();
			lock (_Values)
			{
				Dictionary<uint, Dictionary<ushort, byte>> stored;
				if (_Presets.TryGetValue(preset, out stored))
					foreach (KeyValuePair<uint, Dictionary<ushort, byte>> obj in stored)
						foreach (KeyValuePair<ushort, byte> sv in obj.Value)
							Restore(changed, obj.Key, sv.Key, sv.Value);
				Restore(changed, STATES, PRESET, (byte)preset);
			}
			foreach (KeyValuePair<uint, List<SV_DATA_VAL>> obj in changed)
				Report(obj.Key, obj.Value.ToArray());
		}

		private void Restore(Dictionary<uint, List<SV_DATA_VAL>> changed, uint obj, ushort id, byte value)
		{
			if (Value(obj, id) == value)
				return;
			Hold(obj, id, value);
			if (!changed.ContainsKey(obj))
				changed[obj] = new List<SV_DATA_VAL>();
			changed[obj].Add(new SV_DATA_VAL(id, eSvValueTypes.UBYTE, value));
		}

		private void Calibrate()
		{
			foreach (StandInSpeaker speaker in _Network.SpeakersAt(65535))
				speaker.Hold(STATES, RMC, RMC_CALIBRATED);
			Frame(RMC_STATE, IQNetHeader.INFO, new byte[] { RMC_RUNNING });
		}

		/// <summary>
		/// One byte a speaker, by address: silent when the speaker is muted, else its volume.
		/// </summary>
		private void SendMeters(object state)
		{
			byte[] levels = new byte[METER_COUNT];
			foreach (StandInSpeaker speaker in _Network.SpeakersAt(65535))
				if (speaker.Address >= 1 && speaker.Address <= METER_COUNT)
					levels[speaker.Address - 1] = speaker.Value(STATES, MUTE) == 1 ? (byte)0 : speaker.Value(GLOBAL, VOLUME);
			Frame(METERS, 0, levels);
		}

		private void Report(uint obj, SV_DATA_VAL[] svs)
		{
			IQMessaging gui = _Gui;
			if (gui != null)
				gui.DeliverSvs(svs, new IQNetAddress(Address, ((uint)IQAddressType.ObjectStates << 24) | (obj & 0xFFFFFF)), false);
		}

		private void Frame(ushort method, ushort flags, byte[] payload)
		{
			IQMessaging gui = _Gui;
			if (gui != null)
				gui.DeliverFrame(new IQNetAddress(Address, 0), method, flags, payload);
		}
	}
}
