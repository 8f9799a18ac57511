// Stand-in for the maker's library (see README): a program's own connection on the link, by its address.
namespace TELTANEX.VALRIBEX.Networking
{
	public class IQConnection
	{
		public readonly Network Network;
		public readonly IQNetAddress Address;

		internal IQConnection(Network network, IQNetAddress address)
		{
			Network = network;
			Address = address;
		}
	}
}
