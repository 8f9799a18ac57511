using System;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// State variables of the EQ object 0xBEEF01.
	/// </summary>
	public enum eDSPStateVars
	{
		LFCorner = 3,
		LFLevel = 4,
		HFCorner = 6,
		HFLevel = 7
	}

	/// <summary>
	/// State variables of the global object 0xBEEF00.
	/// </summary>
	public enum eGlobalStateVars
	{
		AudioSource = 0,
		Volume = 1,
		Dim = 4
	}

	/// <summary>
	/// State variables of the object 0xBEEF0D.
	/// </summary>
	public enum eTSStateVars
	{
		OutputMute = 0,
		SysRMCStartState = 12
	}

	public enum eRMCStartState
	{
		Bypassed,
		RMCPass,
		ForceRMCPass
	}

	/// <summary>
	/// State variables of the bass management object 0xBEEF04.
	/// </summary>
	public enum eBassSettings
	{
		BMOn = 0
	}

	/// <summary>
	/// Presets 1 to 6 are kept in the speakers; Preset7 is a file.
	/// </summary>
	public enum eTSPresets
	{
		Preset1,
		Preset2,
		Preset3,
		Preset4,
		Preset5,
		Preset6,
		Preset7
	}

	/// <summary>
	/// The RMC state that speaker 1 reports in its 0x900E frames.
	/// </summary>
	public enum e_rmc_state
	{
		not_enabled,
		running,
		startup_failed
	}
}
