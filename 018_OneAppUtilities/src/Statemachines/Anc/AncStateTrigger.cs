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
	DisableTransparency
}
