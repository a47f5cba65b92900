/*
 * Passes its view model to the updating image-content archetype base, which supplies the page's
 * layout and behaviour. The page adds nothing of its own.
 */
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.VoiceLanguage;
using Microsoft.Maui.Controls;

namespace OneApp.Views.VoiceLanguage;

public class LanguageUpdateSoftwarePage: UpdatingImageContentArchetypeBase
{
	public LanguageUpdateSoftwarePage(LanguageUpdateSoftwarePageViewModel viewModel) : base(viewModel)
	{
	}
}
