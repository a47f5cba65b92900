/*
 * Bindable settings for the video page. By default autoplay, loop and playback controls are on,
 * and volume is null. Every setter goes through Set.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes;

public class VideoContentArchetypeViewModel : ContentArchetypeBaseModel {
    private string _sourceUrl;
    
    public string SourceUrl {
        get => _sourceUrl;
        set => Set(ref _sourceUrl, value);
    }

    private bool _autoPlay = true;
    
    public bool AutoPlay {
        get => _autoPlay;
        set => Set(ref _autoPlay, value);
    }

    private bool _loop = true;
    
    public bool Loop {
        get => _loop;
        set => Set(ref _loop, value);
    }

    private double? _volume;
    
    public double? Volume {
        get => _volume;
        set => Set(ref _volume, value);
    }

    /// <summary>
    /// VideoContentArchetype sets this to false once the view is visible, so the true default
    /// applies only before then.
    /// </summary>
    private bool _showPlaybackControls = true;
    
    public bool ShowPlaybackControls {
        get => _showPlaybackControls;
        set => Set(ref _showPlaybackControls, value);
    }
}
