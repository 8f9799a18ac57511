using System;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A T Series speaker: virtual device 1 holds its objects 0xBEEF00 to 0xBEEF0F.
	/// </summary>
	public class NodeTS : Node
	{
		public enum eAGCValues
		{
			AGCOn,
			Threshold,
			Attack,
			Release,
			DspPreampDrive,
			DspPreampPrimeGen
		}

		public enum ePeakStopValues
		{
			PeakStopOn,
			Threshold,
			Vcl
		}

		/// <summary>
		/// Each object with the count of its state variables.
		/// </summary>
		private static readonly uint[,] _Objects = new uint[,] {
			{0xBEEF00, 14},		// global: source, volume, RMC level, dim, digital input, LFE gain, sub trim, input channels
			{0xBEEF01, 8},		// EQ
			{0xBEEF02, 1},
			{0xBEEF03, 2},		// delay
			{0xBEEF04, 3},		// bass management
			{0xBEEF0A, 2},		// polarity
			{0xBEEF0B, 5},		// limiter
			{0xBEEF0C, (uint)ePeakStopValues.Vcl + 1},
			{0xBEEF0D, 19},		// mute, solos, RMC state, preset, RMC polarity
			{0xBEEF0E, 3},		// LFE low-pass
			{0xBEEF0F, (uint)eAGCValues.DspPreampDrive}};

		/// <summary>
		/// With getValues and messaging, the node asks its speaker for all its values.
		/// </summary>
		public NodeTS(byte type, ushort address, bool getValues, IQMessaging messaging)
			: base(address, messaging, 2)
		{
			VirtualDevice device = VirtualDevices[(byte)IQAddressType.ObjectStates];
			for (int i = 0; i < _Objects.GetLength(0); i++)
				device.Add(new ObjectTS(_Objects[i, 0], (ushort)_Objects[i, 1]));

			if (getValues && messaging != null)
			{
				foreach (ObjectTS o in device.Objects.Collection)
				{
					FourByte addr = new FourByte(o.Address);
					addr.b3 = device.Index;
					o.SendGetStateVariables(new IQNetAddress(messaging.MyNode, addr.uval));
				}
			}
		}
	}
}
