/*
 * Shows voice notification languages as a list of radio cells. Above the list are a cell that
 * leads to voice prompt configuration and a section title. The page stays enabled only while the
 * view model's reachability monitor reports reachable.
 */
using OneApp.Layouts.Archetypes;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.PageModels.VoiceLanguage;
using OneApp.Strings;
using Microsoft.Maui.Controls;
using System;

namespace OneApp.Views.VoiceLanguage;

public class VoiceLanguageSelectionPage : ListArchetype
{
	private readonly VoiceLanguageSelectionPageViewModel _viewModel;

	public VoiceLanguageSelectionPage(VoiceLanguageSelectionPageViewModel viewModel) : base(viewModel)
	{
		_viewModel = viewModel;

		AddToHeader(new CommandActionCell(_viewModel.GoToConfigureVoicePromptsCommandViewModel));

		var languageHeader = new SectionHeaderView { Title = FeatureResources.ChangeTheLanguageOfVoiceNotifications };

		AddToHeader(languageHeader);
	}

	/// <summary>
	/// Tells the list archetype to render each item as a radio cell.
	/// </summary>
	public override Type ActionViewType => typeof(RadioActionCell);

	protected override void OnListArchetypeLoading()
	{
		// The current reachability is applied before subscribing, so the page starts in the right
		// state without waiting for a change event. Unloading removes the handler again.
		OnIsConnectedChanged(this, _viewModel.ReachabilityMonitor.IsReachable);
		_viewModel.ReachabilityMonitor.IsReachableChanged += OnIsConnectedChanged;
	}

	protected override void OnListArchetypeUnloading()
	{
		_viewModel.ReachabilityMonitor.IsReachableChanged -= OnIsConnectedChanged;
	}

	private void OnIsConnectedChanged(object sender, bool isConnected)
	{
		SetPageEnabled(isConnected);
	}
}
