// Stand-in for the maker's library (see README): the local model of the nodes on the link. A node holds
// virtual devices, a virtual device holds objects, an object holds state variables by id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using TELTANEX.VALRIBEX.Networking;

namespace TELTANEX.VALRIBEX.Storage
{
	public class StateVariable
	{
		public readonly ushort ID;
		public long Value;

		public StateVariable(ushort id)
		{
			ID = id;
		}
	}

	public class ItemCatalogStateVariable
	{
		private readonly SortedList<ushort, StateVariable> _Items = new SortedList<ushort, StateVariable>();

		/// <summary>
		/// null for an id the object does not hold.
		/// </summary>
		public StateVariable this[ushort id]
		{
			get
			{
				StateVariable sv;
				return _Items.TryGetValue(id, out sv) ? sv : null;
			}
		}

		public void Add(StateVariable sv)
		{
			_Items[sv.ID] = sv;
		}

		public ICollection Collection
		{
			get { return (ICollection)_Items.Values; }
		}
	}

	public class ItemCatalogObject
	{
		private readonly SortedList<uint, Object> _Items = new SortedList<uint, Object>();

		public Object this[uint address]
		{
			get
			{
				Object o;
				return _Items.TryGetValue(address, out o) ? o : null;
			}
		}

		public void Add(Object o)
		{
			_Items[o.Address] = o;
		}

		public ICollection Collection
		{
			get { return (ICollection)_Items.Values; }
		}
	}

	public class Object
	{
		public readonly uint Address;
		public VirtualDevice VirtualDevice;
		public readonly ItemCatalogObject Objects = new ItemCatalogObject();
		public readonly ItemCatalogStateVariable StateVariables = new ItemCatalogStateVariable();

		public Object(uint address)
		{
			Address = address;
		}

		/// <summary>
		/// The object's address on the link: its node, and b3 set to its virtual device.
		/// </summary>
		protected IQNetAddress NetAddress
		{
			get { return new IQNetAddress(VirtualDevice.Node.Address, ((uint)VirtualDevice.Index << 24) | Address); }
		}

		/// <summary>
		/// Asks the node for all the values of this object; the reply comes as a get info.
		/// </summary>
		public void SendGetStateVariables(IQNetAddress src)
		{
			List<ushort> ids = new List<ushort>();
			foreach (StateVariable sv in StateVariables.Collection)
				ids.Add(sv.ID);
			VirtualDevice.Node.Messaging.SendMultiSvGet(ids.ToArray(), NetAddress, src);
		}

		public void SendMultiSvGet(ushort id)
		{
			IQMessaging messaging = VirtualDevice.Node.Messaging;
			if (messaging != null)
				messaging.SendMultiSvGet(new ushort[] { id }, NetAddress, new IQNetAddress(messaging.MyNode, NetAddress.obj));
		}

		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("Object");
			writer.WriteAttributeString("Address", Address.ToString());
			foreach (StateVariable sv in StateVariables.Collection)
			{
				writer.WriteStartElement("StateVariable");
				writer.WriteAttributeString("ID", sv.ID.ToString());
				writer.WriteAttributeString("Value", sv.Value.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the values that ToXml wrote, from the reader's place to the end of the object.
		/// </summary>
		public void FromXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.Name == "StateVariable")
				{
					StateVariable sv = StateVariables[UInt16.Parse(reader.GetAttribute("ID"))];
					if (sv != null)
						sv.Value = Int64.Parse(reader.GetAttribute("Value"));
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Object")
					break;
			}
		}
	}

	public class VirtualDevice : Object
	{
		public readonly Node Node;
		public readonly byte Index;

		public VirtualDevice(Node node, byte index) : base(0)
		{
			Node = node;
			Index = index;
			VirtualDevice = this;
		}

		public void Add(Object o)
		{
			o.VirtualDevice = this;
			Objects.Add(o);
		}
	}

	public class Node : IDisposable
	{
		public readonly ushort Address;
		public string Model;
		public readonly IQMessaging Messaging;
		public readonly VirtualDevice[] VirtualDevices;

		/// <summary>
		/// A node with messaging keeps its model in step with what its address sends.
		/// </summary>
		public Node(ushort address, IQMessaging messaging, byte virtualDevices)
		{
			Address = address;
			Messaging = messaging;
			VirtualDevices = new VirtualDevice[virtualDevices];
			for (byte i = 0; i < virtualDevices; i++)
				VirtualDevices[i] = new VirtualDevice(this, i);
			if (messaging != null)
				messaging.Register(this);
		}

		internal void Store(uint obj, SV_DATA_VAL[] svs)
		{
			FourByte address = new FourByte(obj);
			if (address.b3 >= VirtualDevices.Length)
				return;
			Object o = VirtualDevices[address.b3].Objects[obj & 0xFFFFFF];
			if (o == null)
				return;
			foreach (SV_DATA_VAL val in svs)
			{
				StateVariable sv = o.StateVariables[val.ID];
				if (sv != null)
					sv.Value = val.Val;
			}
		}

		public void Dispose()
		{
			if (Messaging != null)
				Messaging.Unregister(this);
		}
	}
}
