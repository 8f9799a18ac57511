/*
 * Passes its ID to StateVariable and adds nothing of its own.
 */
using System;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	public class StateVariableTS : StateVariable
	{
		public StateVariableTS(ushort id) : base(id)
		{
		}
	}
}
