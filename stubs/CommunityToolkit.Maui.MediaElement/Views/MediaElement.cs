// Stand-in for CommunityToolkit.Maui.MediaElement (not served): a video player view with no platform
// renderer. It holds the values it is given and follows a player's states: a new source is opened on
// the dispatcher (a file that does not exist fails, other sources open), MediaOpened is raised, and
// auto-play starts it; Play, Pause and Stop move CurrentState. No frames are decoded or drawn.
using CommunityToolkit.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace CommunityToolkit.Maui.Views;

public class MediaElement : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(MediaSource), typeof(MediaElement),
            propertyChanged: (bindable, _, newValue) => ((MediaElement)bindable).OnSourceChanged((MediaSource?)newValue));

    public static readonly BindableProperty ShouldAutoPlayProperty =
        BindableProperty.Create(nameof(ShouldAutoPlay), typeof(bool), typeof(MediaElement), false);

    public static readonly BindableProperty ShouldLoopPlaybackProperty =
        BindableProperty.Create(nameof(ShouldLoopPlayback), typeof(bool), typeof(MediaElement), false);

    public static readonly BindableProperty ShouldShowPlaybackControlsProperty =
        BindableProperty.Create(nameof(ShouldShowPlaybackControls), typeof(bool), typeof(MediaElement), true);

    // The name VideoContentArchetype binds the same property under.
    public static readonly BindableProperty ShowsPlaybackControlsProperty = ShouldShowPlaybackControlsProperty;

    public static readonly BindableProperty VolumeProperty =
        BindableProperty.Create(nameof(Volume), typeof(double), typeof(MediaElement), 1.0,
            validateValue: (_, value) => (double)value is >= 0.0 and <= 1.0);

    public static readonly BindableProperty AspectProperty =
        BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(MediaElement), Aspect.AspectFit);

    static readonly BindablePropertyKey CurrentStatePropertyKey =
        BindableProperty.CreateReadOnly(nameof(CurrentState), typeof(MediaElementState), typeof(MediaElement), MediaElementState.None);

    public static readonly BindableProperty CurrentStateProperty = CurrentStatePropertyKey.BindableProperty;

    static readonly BindablePropertyKey DurationPropertyKey =
        BindableProperty.CreateReadOnly(nameof(Duration), typeof(TimeSpan), typeof(MediaElement), TimeSpan.Zero);

    public static readonly BindableProperty DurationProperty = DurationPropertyKey.BindableProperty;

    public event EventHandler? MediaOpened;

    public event EventHandler<MediaFailedEventArgs>? MediaFailed;

    public MediaSource? Source
    {
        get => (MediaSource?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool ShouldAutoPlay
    {
        get => (bool)GetValue(ShouldAutoPlayProperty);
        set => SetValue(ShouldAutoPlayProperty, value);
    }

    public bool ShouldLoopPlayback
    {
        get => (bool)GetValue(ShouldLoopPlaybackProperty);
        set => SetValue(ShouldLoopPlaybackProperty, value);
    }

    public bool ShouldShowPlaybackControls
    {
        get => (bool)GetValue(ShouldShowPlaybackControlsProperty);
        set => SetValue(ShouldShowPlaybackControlsProperty, value);
    }

    public double Volume
    {
        get => (double)GetValue(VolumeProperty);
        set => SetValue(VolumeProperty, value);
    }

    public Aspect Aspect
    {
        get => (Aspect)GetValue(AspectProperty);
        set => SetValue(AspectProperty, value);
    }

    public MediaElementState CurrentState
    {
        get => (MediaElementState)GetValue(CurrentStateProperty);
        private set => SetValue(CurrentStatePropertyKey, value);
    }

    // The stand-in decodes nothing, so an opened source's length stays unknown (zero).
    public TimeSpan Duration
    {
        get => (TimeSpan)GetValue(DurationProperty);
        private set => SetValue(DurationPropertyKey, value);
    }

    public void Play()
    {
        if (CurrentState is MediaElementState.Paused or MediaElementState.Stopped)
        {
            CurrentState = MediaElementState.Playing;
        }
    }

    public void Pause()
    {
        if (CurrentState == MediaElementState.Playing)
        {
            CurrentState = MediaElementState.Paused;
        }
    }

    public void Stop()
    {
        if (CurrentState is MediaElementState.Playing or MediaElementState.Paused)
        {
            CurrentState = MediaElementState.Stopped;
        }
    }

    void OnSourceChanged(MediaSource? source)
    {
        Duration = TimeSpan.Zero;
        if (source is null)
        {
            CurrentState = MediaElementState.None;
            return;
        }

        // Opened after the caller has finished setting the view up, as a player does once it has loaded.
        CurrentState = MediaElementState.Opening;
        var dispatcher = Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();
        if (dispatcher is null)
        {
            Open(source);
        }
        else
        {
            dispatcher.Dispatch(() => Open(source));
        }
    }

    void Open(MediaSource source)
    {
        if (!ReferenceEquals(Source, source))
        {
            return;
        }

        if (source is FileMediaSource file && !File.Exists(file.Path))
        {
            CurrentState = MediaElementState.Failed;
            MediaFailed?.Invoke(this, new MediaFailedEventArgs($"File not found: {file.Path}"));
            return;
        }

        CurrentState = MediaElementState.Paused;
        MediaOpened?.Invoke(this, EventArgs.Empty);
        if (ShouldAutoPlay)
        {
            Play();
        }
    }
}
