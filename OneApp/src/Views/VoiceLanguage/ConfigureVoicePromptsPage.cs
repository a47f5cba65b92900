/*
 * Shows a voice prompt configuration list whose layout and items come from the list archetype
 * base, driven by the supplied view model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.VoiceLanguage;
using Microsoft.Maui.Controls;

namespace OneApp.Views.VoiceLanguage;

public class ConfigureVoicePromptsPage : ListArchetype
{
	private readonly ConfigureVoicePromptPageViewModel _viewModel;

	public ConfigureVoicePromptsPage(ConfigureVoicePromptPageViewModel viewModel) : base(viewModel)
	{
		_viewModel = viewModel;
	}
}
