/*
 * Translates the device's AncOrTransparencyLevels into three ANC forms used elsewhere: a
 * state-machine trigger, a coarse AncState and a TransparencyMode. Each method is a pure switch
 * whose default case maps unlisted levels, and null where allowed, to the off value.
 */
using OneApp.Core.Models.Audio;
using OneApp.Utilities.Statemachines.Anc;

namespace OneApp.Play.Models;

public class AncOrTransparencyLevelsConverter
{
	/// <summary>
	/// Plain Anc maps to AncOn, while the other ANC variants map to the separate Anc trigger; for
	/// example, AncMusic gives Anc, not AncOn.
	/// </summary>
	public static AncStateTrigger ConvertAncOrTransparencyLevelToAncTrigger(AncOrTransparencyLevels? level)
	{
		return level switch
		{
			AncOrTransparencyLevels.AncOff => AncStateTrigger.AncOff,
			AncOrTransparencyLevels.Transparency => AncStateTrigger.Transparency,
			AncOrTransparencyLevels.Anc => AncStateTrigger.AncOn,
			AncOrTransparencyLevels.AncMusic or AncOrTransparencyLevels.AncTransport or AncOrTransparencyLevels.AncTransportWorking or AncOrTransparencyLevels.AncOpenWorking or AncOrTransparencyLevels.AncHearingProtection => AncStateTrigger.Anc,
			_ => AncStateTrigger.AncOff,
		};
	}

	/// <summary>
	/// Unlike the trigger conversion, every ANC variant, plain Anc included, collapses to
	/// AncState.Anc.
	/// </summary>
	public static AncState ConvertAncOrTransparencyLevelToAncState(AncOrTransparencyLevels level)
	{
		return level switch
		{
			AncOrTransparencyLevels.AncOff => AncState.Off,
			AncOrTransparencyLevels.Transparency => AncState.Transparency,
			AncOrTransparencyLevels.Anc or
				AncOrTransparencyLevels.AncMusic or
				AncOrTransparencyLevels.AncTransport or
				AncOrTransparencyLevels.AncTransportWorking or
				AncOrTransparencyLevels.AncOpenWorking or
				AncOrTransparencyLevels.AncHearingProtection => AncState.Anc,
			_ => AncState.Off,
		};
	}

	/// <summary>
	/// Only three ANC variants carry a transparency mode. AncOff, Transparency, Anc, AncTransport,
	/// AncHearingProtection and null all give Off.
	/// </summary>
	public static TransparencyMode ConvertAncOrTransparencyLevelToTransparencyMode(AncOrTransparencyLevels? level)
	{
		return level switch
		{
			AncOrTransparencyLevels.AncMusic => TransparencyMode.Normal,
			AncOrTransparencyLevels.AncTransportWorking => TransparencyMode.InComplete,
			AncOrTransparencyLevels.AncOpenWorking => TransparencyMode.Business,
			_ => TransparencyMode.Off,
		};
	}
}
