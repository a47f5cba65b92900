/*
 * The three onboarding states: no product, connected audio product, or non-connected.
 */
namespace OneApp.Utilities.Statemachines.Onboarding;

public enum OnboardingState
{
	NoProduct,
	ConnectedAudioProduct,
	NonConnectedAudioProduct
}
