namespace OneApp.Utilities.Statemachines.Anc;

/// <summary>
/// Transparency is enabled only together with ANC. No state has ANC off and transparency on.
/// </summary>
public enum AncState
{
	AncEnabledTransparencyDisabled,
	AncEnabledTransparencyEnabled,
	AncDisabledTransparencyDisabled,

	// The names the Play ANC manager and its level converter use for the same states.
	Off = AncDisabledTransparencyDisabled,
	Normal = AncEnabledTransparencyDisabled,
	Anc = AncEnabledTransparencyDisabled,
	TransparencyMode = AncEnabledTransparencyEnabled,
	Transparency = AncEnabledTransparencyEnabled
}
