namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// Standby options. SourceChanged and SameAsProduct alias two of the options.
/// </summary>
public enum PUCStandbyOption
{
	Unknown,
	OffAtTVStandby,
	OffAtSourceChange,
	AlwaysOn,
	ManualControl,
	SourceChanged = OffAtSourceChange,
	SameAsProduct = OffAtTVStandby
}
