/*
 * Narrows the media details base to playlist pages whose view model is typed for an AppPlaylist
 * subtype, with no added behaviour.
 */
using OneApp.PageModels.Music.Base;
using OneApp.Core.Models.Playback;

namespace OneApp.Pages.Music.Base;

public abstract class PlaylistDetailsArchetypePageBase<TPlaylist> : MediaDetailsArchetypePageBase where TPlaylist : AppPlaylist
{
    public PlaylistDetailsArchetypePageBase(
        PlaylistDetailsArchetypePageViewModelBase<TPlaylist> viewModel) : base(viewModel)
    {
    }
}
