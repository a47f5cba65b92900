/*
 * Demo page with three PlayerProgressViewModel samples, each at CurrentProgress 3 against a track
 * Duration of 4. Only the tags sample sets HasTags and gets tags: a HiRes audio-quality tag and an
 * explicit tag. The live and normal samples are built with identical settings here.
 */
using OneApp.Controls.Extensions;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Layouts.Archetypes.Base;
using OneApp.ViewModels.Player;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class PlayerProgressExamplesPageViewModel : ContentArchetypeViewModel
{
    public PlayerProgressExamplesPageViewModel()
    {
        PageTitle = "PlayerProgressView types";

        // Uses the same progress and duration as the other two samples, so all three sit at the
        // same point and differ only in their tag setup.
        ProgressViewModelTags = new PlayerProgressViewModel
        {
            CurrentProgress = 3,
            HasTags = true,
            TrackViewModel = new PlayerTrackMetadata { Duration = 4 },
        };

        // Tags are added after the initializer finishes, through TagsViewModel on the already
        // constructed instance.
        ProgressViewModelTags.TagsViewModel.AddAudioQualityTag(AudioQualitiesEnum.HiRes);
        ProgressViewModelTags.TagsViewModel.AddExplicitTag();

        ProgressViewModelLive = new PlayerProgressViewModel
        {
            CurrentProgress = 3,
            TrackViewModel = new PlayerTrackMetadata { Duration = 4 },
        };

        ProgressViewModelNormal = new PlayerProgressViewModel
        {
            CurrentProgress = 3,
            TrackViewModel = new PlayerTrackMetadata { Duration = 4 },
        };
    }

    public PlayerProgressViewModel ProgressViewModelLive { get; }
    public PlayerProgressViewModel ProgressViewModelTags { get; }
    public PlayerProgressViewModel ProgressViewModelNormal { get; }
}
