// Stand-in for the maker's library (see README): the access rights handed to a messaging object.
namespace TELTANEX.VALRIBEX.AccessControl
{
	public class AccessControlInfo
	{
	}
}
