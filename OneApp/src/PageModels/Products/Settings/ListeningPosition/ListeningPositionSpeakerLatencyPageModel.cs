/*
 * Setup step that asks whether to use low or high speaker latency. The segment is preselected from
 * ShouldUseLowLatency, and on Continue the choice is written back to the setup parameters before
 * moving to the next component.
 */
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Products.Settings.ListeningPosition;

internal class ListeningPositionSpeakerLatencyPageModel : ContentArchetypeViewModel
{
	public ListeningPositionSpeakerLatencyPageModel()
	{
		PageTitle = FeatureResources.ListeningPositionSpeakerLatencyTitle;

        FooterViewModel.IsStatic = true;
        // Continue starts disabled and is enabled by the SelectedSegment setter once a segment is
        // set.
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralContinue, new GuardedRelayCommand(Next), isEnabled: false);
	}

	public string LowLatencyString => FeatureResources.GeneralLow;

	public string HightLatencyString => FeatureResources.GeneralHigh;

	private string? _selectedSegment;
	public string? SelectedSegment
	{
		get => _selectedSegment;
		set 
		{
			Set(ref _selectedSegment, value);
			// A null or empty selection disables Continue again.
			FooterViewModel.Secondary.IsEnabled = !string.IsNullOrEmpty(value);
		}
	}

	public string BodyText => FeatureResources.ListeningPositionSpeakerLatencyDescription;

	protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
	{
		var isLowLatency = SetupConductor.Parameters?.ShouldUseLowLatency;
        // A null or false stored value both preselect high latency.
        SelectedSegment = isLowLatency is not null && isLowLatency.Value
			? LowLatencyString
			: HightLatencyString;
        return base.OnViewInitializedAsync(parameters);
	}

	private void Next()
	{
		if (SetupConductor.Parameters is not null)
		{
			// Only an exact match with the low string stores true, and a null selection stores
			// false.
			SetupConductor.Parameters.ShouldUseLowLatency = SelectedSegment?.Equals(LowLatencyString) ?? false;
        }
		// The next component is started without awaiting it.
		SetupConductor.NextComponentAsync();
	}
}
