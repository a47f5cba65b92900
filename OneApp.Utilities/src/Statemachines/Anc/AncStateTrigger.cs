namespace OneApp.Utilities.Statemachines.Anc;

/// <summary>
/// These are the triggers that move between the AncState values, with ANC and transparency each
/// turned on and off separately.
/// </summary>
public enum AncStateTrigger
{
	EnableAnc,
	DisableAnc,
	EnableTransparency,
	DisableTransparency,

	// The names the Play ANC manager and its level converter use for the same triggers.
	Normal = EnableAnc,
	AncOn = EnableAnc,
	Anc = EnableAnc,
	NoAnc = DisableAnc,
	AncOff = DisableAnc,
	EnterTransparencyMode = EnableTransparency,
	Transparency = EnableTransparency,
	TransparencyToNomalAnc = DisableTransparency
}
