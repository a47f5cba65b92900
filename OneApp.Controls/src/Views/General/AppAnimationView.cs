using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using MPowerKit.Lottie;

namespace OneApp.Controls.Views.General;

/// <summary>
/// AppAnimationView is a custom implementation of a LottieView, handling the different properties which may affect the animation.
/// </summary>
public class AppAnimationView : LottieView
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppAnimationView));

    public static readonly BindableProperty AnimationTypeProperty =
        BindableProperty.Create(nameof(AnimationType), typeof(LottieAnimationTypes), typeof(AppAnimationView), default(LottieAnimationTypes), BindingMode.TwoWay);

    public static readonly BindableProperty IsDarkModeProperty =
        BindableProperty.Create(nameof(IsDarkMode), typeof(bool), typeof(AppAnimationView), false, BindingMode.TwoWay);

    public LottieAnimationTypes AnimationType
    {
        get => (LottieAnimationTypes)GetValue(AnimationTypeProperty);
        set => SetValue(AnimationTypeProperty, value);
    }

    public bool IsDarkMode
    {
        get => (bool)GetValue(IsDarkModeProperty);
        set => SetValue(IsDarkModeProperty, value);
    }

    /// <summary>
    /// Frame and progress are the values last requested here, not read back from the player.
    /// </summary>
    public int CurrentFrame => _currentFrame;

    private bool _inReverseState;
    private float _currentProgress;
    private int _currentFrame;

    /// <summary>
    /// Jumps straight to a position and records it, so the next PlayProgress starts from here; the
    /// tracked frame is left unchanged.
    /// </summary>
    public void SetProgress(float progress)
    {
        _currentProgress = progress;
        Progress = progress;
    }

    public void PlayProgress(float progress, bool resetToCurrentProgress = false)
    {
        // Nothing to do as the next progress frame and the current one are practically the same
        if (Math.Abs(progress - _currentProgress) < 0.01 && !resetToCurrentProgress)
        {
            return;
        }

        // Android plays the segment between old and new: the range is always low to high, and the
        // speed sign sets the direction. Example: 0.8 to 0.3 gives the range 0.3..0.8 with
        // negative speed.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            if (_currentProgress > progress)
            {
                // Reset reverse if needed
                if (!_inReverseState)
                {
                    ReverseAnimationSpeed();
                }

                PlayMinAndMaxProgress(progress, _currentProgress);
            }
            else
            {
                // Reset reverse if needed
                if (_inReverseState)
                {
                    ReverseAnimationSpeed();
                }

                PlayMinAndMaxProgress(_currentProgress, progress);
            }

            Play();
        }
        else
        {
            // Elsewhere only the range is set: no reversal and no Play call. A reset starts the
            // range at 0.
            if (resetToCurrentProgress)
            {
                PlayMinAndMaxProgress(0, progress);
            }
            else
            {
                PlayMinAndMaxProgress(_currentProgress, progress);
            }
        }

        // Stored last, so the next call starts from this value.
        _currentProgress = progress;
    }

    public void PlayFrames(int frame, bool resetToCurrentFrame = false)
    {
        // Nothing to do as the next animation frame and the current one are practically the same
        if (frame == _currentFrame && !resetToCurrentFrame)
        {
            return;
        }

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // Same direction rules as PlayProgress, applied to frame numbers.
            if (_currentFrame > frame)
            {
                // Reset reverse if needed
                if (!_inReverseState)
                {
                    ReverseAnimationSpeed();
                }

                PlayMinAndMaxFrame(frame, _currentFrame);
            }
            else
            {
                // Reset reverse if needed
                if (_inReverseState)
                {
                    ReverseAnimationSpeed();
                }

                PlayMinAndMaxFrame(_currentFrame, frame);
            }

            Play();
        }
        else
        {
            if (resetToCurrentFrame)
            {
                // A reset plays from frame 0 up to the stored frame.
                PlayMinAndMaxFrame(0, frame);
            }
            else
            {
                PlayMinAndMaxFrame(_currentFrame, frame);
            }
        }

        // Also updated when a reset replays the same frame.
        _currentFrame = frame;
    }

    public void ReverseAnimationSpeed()
    {
        // The state follows the sign, so a speed of 0 stays 0 and never counts as reversed.
        Speed = -Speed;
        _inReverseState = Speed < 0;
    }

    public void PlayMinAndMaxFrame(int minFrame, int maxFrame)
    {
        // Errors are only logged; the range can be left at -1 if a later assignment throws.
        try
        {
            MaxFrame = -1; // Reset maxFrame as minFrame can never be higher than a "soon to change" maxFrame
            MinFrame = -1; // Reset minFrame
            MaxFrame = maxFrame; // Set the new maxFrame
            MinFrame = minFrame; // Set the new minFrame
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to set Mix/Max frame");
        }
    }

    public void PlayMinAndMaxProgress(float minProgress, float maxProgress)
    {
        // This check only logs; the values are still assigned below.
        if (minProgress > maxProgress)
        {
            _logger.Error("Couldn't play animation - Min progress is larger than Max progress which will throw and exception");
        }

        MinProgress = -1; // Reset minProgress as minProgress can never be higher than a "soon to change" maxProgress
        MaxProgress = -1; // Reset maxProgress
        MinProgress = minProgress; // Set the new minProgress
        MaxProgress = maxProgress; // Set the new maxProgress
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Either change reloads the asset, because the source depends on both.
        if (propertyName == nameof(AnimationType) || propertyName == nameof(IsDarkMode))
        {
            UpdateAnimation();
        }
    }

    /// <summary>
    /// Delaying the update of the animation to ensure that the handler is not null as we are awaiting a short moment before updating the animation the next time the control
    /// has a valid handler. This is necessary as the control is not always ready to show the animation properly in different scenarios.
    /// </summary>
    private void OnHandlerChanged(object? sender, EventArgs e)
    {
        // The 50 ms delay is not awaited here.
        BackgroundTask.RunNonBlocking(UpdateAnimationWithDelayAsync(TimeSpan.FromMilliseconds(50)));
    }

    private async Task UpdateAnimationWithDelayAsync(TimeSpan fromMilliseconds)
    {
        await Task.Delay(fromMilliseconds);
        UpdateAnimation();
    }

    private void UpdateAnimation()
    {
        // Removing before adding keeps at most one subscription, however often this runs without a
        // handler.
        HandlerChanged -= OnHandlerChanged; // Unsubscribe if we just awaited the delay before unsubscribing

        // No platform view yet: retry once a handler is attached.
        if (Handler?.PlatformView == null)
        {
            HandlerChanged += OnHandlerChanged; // Subscribe to handler changes
            return;
        }

        Source = LottieAnimationProvider.ToAnimationPath(AnimationType, IsDarkMode);

        // Cleanup any left over data
        AnimationFrame = 0;
        Progress = 0.0f;

        // Restores the last requested position after reloading; progress wins over frame, and if
        // both are 0 the animation stays at the start.
        if (_currentProgress != 0)
        {
            // Reset the animation to a progress spot if needed
            PlayProgress(_currentProgress, true);
        }
        else if (_currentFrame != 0)
        {
            // Reset the animation to a frame spot if needed
            PlayFrames(_currentFrame, true);
        }
    }
}
