namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Speaker sensitivity levels. Low is 0 and so the default.
/// </summary>
public enum SpeakerSensitivityType
{
	Low,
	Medium,
	High,
	BrakeToBrake,
	Other
}
