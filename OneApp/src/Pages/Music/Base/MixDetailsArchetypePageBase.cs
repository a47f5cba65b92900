/*
 * Narrows the media details base to mix pages whose view model is typed for an AppMix subtype,
 * with no added behaviour.
 */
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Models;

namespace OneApp.Pages.Music.Base;

public abstract class MixDetailsArchetypePageBase<TMix> : MediaDetailsArchetypePageBase where TMix : AppMix
{
	public MixDetailsArchetypePageBase(
        MixDetailsArchetypePageViewModelBase<TMix> viewModel) : base(viewModel)
	{
    }
}
