namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// Output choices. A and B alias PUC_A and PUC_B.
/// </summary>
public enum PUCSettingsOutput
{
	Unknown,
	PUC_A,
	PUC_B,
	Loudspeaker,
	A = PUC_A,
	B = PUC_B
}
