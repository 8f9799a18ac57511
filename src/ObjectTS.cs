using System;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A T Series object holding the state variables 0 to count - 1.
	/// </summary>
	public class ObjectTS : TELTANEX.VALRIBEX.Storage.Object
	{
		public ObjectTS(uint address, ushort count) : base(address)
		{
			for (ushort id = 0; id < count; id++)
				StateVariables.Add(new StateVariableTS(id));
		}

		/// <summary>
		/// Sends all of the object's values to the node address dest.
		/// </summary>
		public void SendSetStateVariables(ushort dest)
		{
			IQMessaging messaging = VirtualDevice.Node.Messaging;
			SV_DATA_VAL[] svs = new SV_DATA_VAL[StateVariables.Collection.Count];
			int i = 0;
			foreach (StateVariable sv in StateVariables.Collection)
				svs[i++] = new SV_DATA_VAL(sv.ID, eSvValueTypes.Byte, (byte)sv.Value);
			messaging.SendMultiSvSet(svs, new IQNetAddress(dest, NetAddress.obj), new IQNetAddress(messaging.MyNode, NetAddress.obj));
		}
	}
}
