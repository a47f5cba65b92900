/*
 * Drives a small Lottie animation as a two-state player button. SetActive plays to a halfway
 * point, given as progress or as a frame, and SetInactive plays to the end value, which is
 * progress 1 or the given frame count. A call made while a run is in progress is stored in
 * _statusQueue. OnAnimationFinished, subscribed for each run, replays the stored call once that
 * run completes. Playback is started on the main thread, and subclasses pick the animation and
 * halfway point through a constructor.
 */
using CommunityToolkit.Mvvm.Input;
using MPowerKit.Lottie;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Animation;
using OneApp.Logging;
using System.Windows.Input;

namespace OneApp.Views.Player.Animations;

public abstract class PlayerBaseAnimationView : ContentView
{
    private readonly AppAnimationView _animation = new();
    private bool _isAnimating;
    /// <summary>
    /// Pending state: true for active, false for inactive, null for none. A later call overwrites
    /// an earlier one, so only the last request is replayed.
    /// </summary>
    private bool? _statusQueue;
    /// <summary>
    /// Only one mode is set: the progress halfway from the float constructor, or the frame halfway
    /// and frame count from the int constructor.
    /// </summary>
    private float? _animationHalfway;
    private int? _animationFrameHalfway;
    private int? _animationFrameCount;
    private readonly TapGestureRecognizer _tapGesture = new TapGestureRecognizer();

    public PlayerBaseAnimationView(LottieAnimationTypes type, float animationHalfway) : this(type)
    {
        _animationHalfway = animationHalfway;
    }

    public PlayerBaseAnimationView(LottieAnimationTypes type, int animationHalfway, int frameCount) : this(type)
    {
        _animationFrameHalfway = animationHalfway;
        _animationFrameCount = frameCount;
    }

    public PlayerBaseAnimationView(LottieAnimationTypes type)
    {
        _animation.AnimationType = type;
        _animation.VerticalOptions = LayoutOptions.Start;
        _animation.HorizontalOptions = LayoutOptions.Start;
        _animation.HeightRequest = 24;
        _animation.WidthRequest = 24;
        // AutoPlay is off, so nothing plays until SetActive or SetInactive is called, and Speed 2
        // doubles the playback rate.
        _animation.AutoPlay = false;
        _animation.Speed = 2;
        _animation.InputTransparent = true;
        _animation.SetDescription(LottieAnimationProvider.GetReadableAnimationString(type));
        _animation.SetAccessibilityRole(AccessibilityViewType.Button);

        GestureRecognizers.Add(_tapGesture);

        Content = _animation;
    }

    public ICommand ClickCommand
    {
        set
        {
            _tapGesture.Command = value;

            // Assigning a command marks the animation as a switch for accessibility, even when the
            // value is null.
            _animation.SetAccessibilityRole(AccessibilityViewType.Switch);

            if (value is not null)
            {
                this.SetAndroidAction(() =>
                {
                    if (value.CanExecute(null))
                    {
                        value.Execute(null);
                    }
                });
            }
        }
    }

    protected AppAnimationView Animation => _animation;

    public void SetActive()
    {
        if (_isAnimating)
        {
            _statusQueue = true;
        }
        else
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _isAnimating = true;
                _animation.AnimationFinished += OnAnimationFinished;
                if (_animationHalfway.HasValue)
                {
                    _animation.PlayProgress(_animationHalfway!.Value);
                }
                else if (_animationFrameHalfway.HasValue)
                {
                    _animation.PlayFrames(_animationFrameHalfway!.Value, _animationFrameCount == _animation.CurrentFrame);
                }
            });
        }
    }

    public void SetInactive()
    {
        if (_isAnimating)
        {
            _statusQueue = false;
        }
        else
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _isAnimating = true;
                _animation.AnimationFinished += OnAnimationFinished;
                if (_animationFrameCount.HasValue)
                {
                    _animation.PlayFrames(_animationFrameCount!.Value, _animationFrameCount == _animation.CurrentFrame);
                }
                else
                {
                    _animation.PlayProgress(1f);
                }
            });
        }
    }

    private void OnAnimationFinished(object? sender, EventArgs e)
    {
        // The handler is detached first so it fires once per run, and a queued request then starts
        // a fresh run that attaches it again.
        _animation.AnimationFinished -= OnAnimationFinished;
        _isAnimating = false;
        if (_statusQueue == true)
        {
            SetActive();
        }
        else if (_statusQueue == false)
        {
            SetInactive();
        }
        _statusQueue = null;
    }

}
