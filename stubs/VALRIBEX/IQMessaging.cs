// Stand-in for the maker's library (see README): messaging over a connection. It hands what the program
// sends to the stand-in speakers of its network, and raises what they send on the UI thread of the
// control it was made for, after the nodes of the sending address have stored the values.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.VALRIBEX.Networking
{
	public class IQMessaging
	{
		public delegate void ReceiveDiscoHandler(ushort Node, byte Cost, GUID_BLOCK_TYPE Guid, uint MaxMessageSize, byte NetworkID,
			IQNetAddress Dest, IQNetAddress Src, ushort Flags, INetInfo netInfo);
		public delegate void ReceiveGetAttributesInfoHandler(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiSvSetHandler(SV_DATA_VAL[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiSvGetInfoHandler(SV_DATA_VAL[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void HandleCustomMessageHandler(IQFRAME Frame, IQTrace.IQTraceMessageItem ti);

		public event ReceiveDiscoHandler ReceiveDiscoInfo;
		public event ReceiveGetAttributesInfoHandler ReceiveGetAttributesInfo;
		public event ReceiveMultiSvSetHandler ReceiveMultiSvSet;
		public event ReceiveMultiSvGetInfoHandler ReceiveMultiSvGetInfo;
		public event HandleCustomMessageHandler HandleCustomMessage;

		private readonly Control _Owner;
		private readonly IQConnection _Connection;
		private readonly List<Node> _Nodes = new List<Node>();
		private readonly bool _NetworkTrace = Environment.GetEnvironmentVariable("IQ_TRACE") == "1";
		private IQTrace _TraceForm;

		public IQMessaging(Control owner, IQConnection connection, AccessControlInfo access)
		{
			_Owner = owner;
			_Connection = connection;
		}

		public ushort MyNode
		{
			get { return _Connection.Address.node; }
		}

		/// <summary>
		/// Set by the setting IQ_TRACE=1.
		/// </summary>
		public bool NetworkTrace
		{
			get { return _NetworkTrace; }
		}

		public IQTrace TraceForm
		{
			get
			{
				if (_TraceForm == null || _TraceForm.IsDisposed)
				{
					_TraceForm = new IQTrace();
					_TraceForm.Show();
				}
				return _TraceForm;
			}
		}

		public bool isInfo(ushort flags)
		{
			return (flags & IQNetHeader.INFO) != 0;
		}

		public void Start()
		{
			_Connection.Network.Attach(this);
		}

		public void Stop()
		{
			_Connection.Network.Detach(this);
			if (_TraceForm != null)
				_TraceForm.Close();
		}

		public void SendGoodbye(IQNetAddress dest)
		{
			foreach (StandInSpeaker speaker in _Connection.Network.SpeakersAt(dest.node))
				speaker.Goodbye();
		}

		public void SendGetAttributes(ushort[] ids, IQNetAddress dest)
		{
			foreach (StandInSpeaker speaker in _Connection.Network.SpeakersAt(dest.node))
				speaker.GetAttributes(this);
		}

		public void SendMultiSvSet(SV_DATA_VAL[] svs, IQNetAddress dest, IQNetAddress src)
		{
			foreach (StandInSpeaker speaker in _Connection.Network.SpeakersAt(dest.node))
				speaker.Set(dest.obj, svs);
		}

		public void SendMultiSvGet(ushort[] ids, IQNetAddress dest, IQNetAddress src)
		{
			foreach (StandInSpeaker speaker in _Connection.Network.SpeakersAt(dest.node))
				speaker.Get(this, dest.obj, ids);
		}

		/// <summary>
		/// Sends a frame of a method that the product defines, with its payload.
		/// </summary>
		protected void SendCustomMessage(ushort method, byte[] payload, IQNetAddress dest, IQNetAddress src)
		{
			foreach (StandInSpeaker speaker in _Connection.Network.SpeakersAt(dest.node))
				speaker.Custom(this, method, payload);
		}

		internal void Register(Node node)
		{
			lock (_Nodes) _Nodes.Add(node);
		}

		internal void Unregister(Node node)
		{
			lock (_Nodes) _Nodes.Remove(node);
		}

		private void Post(MethodInvoker call)
		{
			if (_Owner.IsHandleCreated && !_Owner.IsDisposed)
				_Owner.BeginInvoke(call);
		}

		internal void DeliverDisco(ushort node)
		{
			Post(delegate
			{
				if (ReceiveDiscoInfo != null)
					ReceiveDiscoInfo(node, 0, new GUID_BLOCK_TYPE(), 1024, 0, new IQNetAddress(65535), new IQNetAddress(node), 0, null);
			});
		}

		internal void DeliverAttributes(ATTRIB_DATA[] attributes, IQNetAddress src)
		{
			Post(delegate
			{
				if (ReceiveGetAttributesInfo != null)
					ReceiveGetAttributesInfo(attributes, new IQNetAddress(MyNode), src, 0);
			});
		}

		internal void DeliverSvs(SV_DATA_VAL[] svs, IQNetAddress src, bool getReply)
		{
			Post(delegate
			{
				Node[] nodes;
				lock (_Nodes) nodes = _Nodes.ToArray();
				foreach (Node node in nodes)
					if (node.Address == src.node)
						node.Store(src.obj, svs);

				IQNetAddress dest = new IQNetAddress(MyNode, src.obj);
				if (getReply && ReceiveMultiSvGetInfo != null)
					ReceiveMultiSvGetInfo(svs, dest, src, IQNetHeader.INFO);
				else if (!getReply && ReceiveMultiSvSet != null)
					ReceiveMultiSvSet(svs, dest, src, 0);
			});
		}

		internal void DeliverFrame(IQNetAddress src, ushort method, ushort flags, byte[] payload)
		{
			IQNetHeader header = new IQNetHeader();
			header.Src = src;
			header.Dest = new IQNetAddress(MyNode, 0);
			header.Method = method;
			header.Flags = flags;
			header.TotalPacketLength = IQNetHeader.SIZE + payload.Length;
			Post(delegate
			{
				if (HandleCustomMessage != null)
					HandleCustomMessage(new IQFRAME(header, payload), null);
			});
		}
	}
}
