/*
 * Lists the noise-cancellation states a product can report: adaptive on or off, combined with
 * cancelled, transparent or neutral sound, plus variants without wind.
 */
namespace OneApp.Core.Models.Product.ANC;

public enum ANCStateEnum
{
	// For ANC on/off
	AdaptiveANCIsOn,
	AdaptiveANCIsOnAndNoiseCancelled,
	AdaptiveANCIsOnAndTransparent,
	AdaptiveANCIsOnAndNeutral,

	AdaptiveANCOffAndNoiseCancelled,
	AdaptiveANCOffAndTransparent,
	AdaptiveANCOffAndNeutral,
	Adaptive,
	Neutral,
	NeutralNoWind,
	NoiseCancel,
	NoiseCancelNoWind,
	Transparent,
	TransparentNoWind
}
