/*
 * Content page whose top area is a video player. When the view is loaded and visible it puts a
 * MediaElement into the top grid, binds source, autoplay, loop, volume and controls to the view
 * model, and turns the view model's controls flag off. Playback is stopped when the view unloads.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Styles;

namespace OneApp.Layouts.Archetypes;

public class VideoContentArchetype : ContentArchetypeBase {
    private VideoContentArchetypeViewModel _pagemodel;

    protected Grid TopContainerGrid { get; } = new Grid();
    protected MediaElement VideoView { get; } = new MediaElement();
    
    protected VideoContentArchetype(VideoContentArchetypeViewModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable) {
        _pagemodel = pageModel;
    }

    /// <summary>
    /// The element is placed and bound before ShowPlaybackControls is set to false, so the
    /// now-bound element receives the change.
    /// </summary>
    protected override void OnViewLoadedAndVisible() {
        GenerateDesign();
        SetBindings();
        _pagemodel.ShowPlaybackControls = false;
        base.OnViewLoadedAndVisible();
    }

    protected override void OnViewUnloading() {
        VideoView.Stop();
        base.OnViewUnloading();
    }

    private void GenerateDesign() {
        TopContainerGrid.Children.Add(VideoView);
        VideoView.Aspect = Aspect.AspectFill;
        VideoView.BackgroundColor = RalvinexColors.Transparent;
        TopContainer = TopContainerGrid;
    }

    private void SetBindings() {
        VideoView.SetBinding(MediaElement.SourceProperty, nameof(VideoContentArchetypeViewModel.SourceUrl));
        VideoView.SetBinding(MediaElement.ShouldAutoPlayProperty, nameof(VideoContentArchetypeViewModel.AutoPlay));
        VideoView.SetBinding(MediaElement.ShouldLoopPlaybackProperty, nameof(VideoContentArchetypeViewModel.Loop));
        VideoView.SetBinding(MediaElement.VolumeProperty, nameof(VideoContentArchetypeViewModel.Volume));
        VideoView.SetBinding(MediaElement.ShouldShowPlaybackControlsProperty, nameof(VideoContentArchetypeViewModel.ShowPlaybackControls));
        
        // An opened video that reports Paused is started explicitly, so playback begins even if
        // autoplay did not take effect.
        VideoView.MediaOpened += (sender, e) => {
            if (VideoView.CurrentState == MediaElementState.Paused) {
                VideoView.Play();
            }
        };
        
        // A failure is only written to the console, and nothing is shown to the user.
        VideoView.MediaFailed += (sender, e) => {
            System.Console.WriteLine($"Media failed: {e.ErrorMessage}");
        };
    }
}
