namespace OneApp.Utilities.Statemachines.Anc;

/// <summary>
/// Transparency is enabled only together with ANC. No state has ANC off and transparency on.
/// </summary>
public enum AncState
{
	AncEnabledTransparencyDisabled,
	AncEnabledTransparencyEnabled,
	AncDisabledTransparencyDisabled
}
