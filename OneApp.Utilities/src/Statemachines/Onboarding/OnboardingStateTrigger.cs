/*
 * The four triggers that move onboarding as first products are added or last products removed.
 */
namespace OneApp.Utilities.Statemachines.Onboarding;

public enum OnboardingStateTrigger
{
	FirstConnectedAudioProductAdded,
	FirstNonConnectedAudioProductAdded,
	LastProductRemoved,
	LastConnectedProductRemoved
}
