// Stand-in for the maker's library (see README): the value types that travel on the link.
using System;

namespace TELTANEX.VALRIBEX.Networking
{
	public class IQNetAddress
	{
		public ushort node;
		public uint obj;

		public IQNetAddress(ushort node) : this(node, 0) { }

		public IQNetAddress(ushort node, uint obj)
		{
			this.node = node;
			this.obj = obj;
		}

		public override string ToString()
		{
			return String.Format("{0}:{1:X8}", node, obj);
		}
	}

	public enum eSvValueTypes
	{
		UBYTE = 1,
		uint8_t = UBYTE,
		Byte = UBYTE
	}

	/// <summary>
	/// The byte b3 of an object address names the virtual device that holds the object.
	/// </summary>
	public enum IQAddressType
	{
		ObjectStates = 1
	}

	public class SV_DATA_VAL
	{
		public ushort ID;
		public eSvValueTypes Type;
		public byte Val;

		public SV_DATA_VAL(ushort id, eSvValueTypes type, byte val)
		{
			ID = id;
			Type = type;
			Val = val;
		}
	}

	/// <summary>
	/// A 32-bit value seen as four bytes; b3 is the high byte.
	/// </summary>
	public struct FourByte
	{
		public byte b0, b1, b2, b3;

		public FourByte(uint value)
		{
			b0 = (byte)value;
			b1 = (byte)(value >> 8);
			b2 = (byte)(value >> 16);
			b3 = (byte)(value >> 24);
		}

		public uint uval
		{
			get { return (uint)(b0 | (b1 << 8) | (b2 << 16) | (b3 << 24)); }
		}
	}

	public class ATTRIB_DATA
	{
		public ushort ID;
		public object Val;

		public ATTRIB_DATA(ushort id, object val)
		{
			ID = id;
			Val = val;
		}
	}

	public class GUID_BLOCK_TYPE
	{
	}

	public interface INetInfo
	{
	}

	public class IQNetHeader
	{
		public const ushort INFO = 0x0001;
		/// <summary>Bytes of a header on the wire, before the payload.</summary>
		public const int SIZE = 16;

		public IQNetAddress Src;
		public IQNetAddress Dest;
		public ushort Method;
		public ushort Flags;
		public int TotalPacketLength;

		public IQNetHeader() { }

		public IQNetHeader(IQNetHeader header)
		{
			Src = header.Src;
			Dest = header.Dest;
			Method = header.Method;
			Flags = header.Flags;
			TotalPacketLength = header.TotalPacketLength;
		}

		/// <summary>
		/// The header as it goes on the wire, written as hex bytes.
		/// </summary>
		public string ToBytes()
		{
			FourByte src = new FourByte(Src.obj), dest = new FourByte(Dest.obj);
			return String.Format("{0:X4} {1:X2} {2:X2} {3:X2} {4:X2} {5:X4} {6:X2} {7:X2} {8:X2} {9:X2} {10:X4} {11:X4} {12:X4}",
				Src.node, src.b3, src.b2, src.b1, src.b0, Dest.node, dest.b3, dest.b2, dest.b1, dest.b0,
				Method, Flags, TotalPacketLength);
		}

		public override string ToString()
		{
			return String.Format("Src {0}  Dest {1}  Method 0x{2:X4}  Flags 0x{3:X4}  Length {4}",
				Src, Dest, Method, Flags, TotalPacketLength);
		}
	}

	public class IQFRAME
	{
		public IQNetHeader Header;
		public byte[] Payload;

		public IQFRAME(IQNetHeader header, byte[] payload)
		{
			Header = header;
			Payload = payload;
		}
	}
}
