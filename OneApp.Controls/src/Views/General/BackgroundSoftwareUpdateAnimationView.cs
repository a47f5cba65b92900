using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Controls.Views.General;

/// <summary>
/// Lottie view that steps the software update animation through transfer, downloaded, installing
/// and completed frame ranges; all frames are out of 150.
/// </summary>
public class BackgroundSoftwareUpdateAnimationView : AppAnimationView
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BackgroundSoftwareUpdateAnimationView));

    private const int TotalFrames = 150;

    // Angular animation frames
    private const int DownloadedCheckmarkStartFrame = 90;
    private const int DownloadedCheckmarkEndFrame = 100;

    private const float InstallationSimulatedTimeInSecs = 50.0f;
    private const float InstallationFrames = 10.0f;

    private const int RemoveCheckmarkStartFrame = 99;
    private const int RemoveCheckmarkEndFrame = 107;

    private const int CompletedStartFrame = 118;
    private const int CompletedEndFrame = 150;

    private CancellationTokenSource _cancellationTokenSource = new();

    public BackgroundSoftwareUpdateAnimationView()
    {
        AutoPlay = false;
        IsVisible = true;
        MinFrame = 0;
        MaxFrame = 150;

        VerticalOptions = LayoutOptions.FillAndExpand;
        HorizontalOptions = LayoutOptions.FillAndExpand;

        AnimationType = LottieAnimationTypes.SoftwareUpdateProgress;
        CacheComposition = true;
    }

    public async Task AnimateTransferringStateAsync(int progress)
    {
        // Maps 0-100% onto frames 1-89 so the bar stops just before the checkmark at 90; e.g. 50%
        // gives 50*89/100 = 44. Frame 0 is never shown.
        int frame = Math.Max(1, ((progress * (DownloadedCheckmarkStartFrame - 1)) / 100));
        PlayProgress(ComputeProgress(frame), false);
        await Task.Delay(200);
    }

    public async Task AnimateDownloadedStateAsync(bool onPageLoad = false)
    {
        await UiContext.InvokeOnMainThreadAsync(async () =>
        {
            // Only set previous animation state on page load.
            if (onPageLoad)
            {
                // Jumps straight to frame 89, the end of the transfer range, so the checkmark
                // plays from where a finished download would have left it.
                SetProgress(ComputeProgress(89));
                await Task.Delay(300);
            }

            // Plays on to frame 100, the end of the downloaded checkmark.
            PlayProgress(ComputeProgress(DownloadedCheckmarkEndFrame), false);

            await Task.Delay(500);
        });
    }

    public async Task AnimateInstallationStateAsync()
    {
        // In the installation phase, the progress animation should be a loop between DOWNLOADED and COMPLETED.
        // The animation is simulated with a fixed FPS of 0.2f and a total time of ~50 seconds, until backend notifies us that the installation is completed.
        _cancellationTokenSource = new();
        Speed = 0.5f; // Still, the animation will be played at 0.2FPS, but it will be played at 0.5x speed to make it smoother.

        // Plays out to frame 107, where the checkmark has been removed.
        PlayProgress(ComputeProgress(RemoveCheckmarkEndFrame), false);

        // Each frame of the animation is played at 0.2FPS; In total, we need ~50 seconds to reach the 'COMPLETED' (79%) ~ 118 frame
        float fps = 0.2f;

        // Advances 0.2 frames per one-second tick, so a visible frame change happens only every ~5
        // ticks; 50 ticks move 107 to about 117, short of the completed start at 118.
        float simulatedFrame = RemoveCheckmarkEndFrame;     // First phase FPS: 107 - 118
        int currentFrame = RemoveCheckmarkEndFrame;         // UI changes

        for (int i = 0; i < InstallationSimulatedTimeInSecs && !_cancellationTokenSource.IsCancellationRequested; i++)
        {
            simulatedFrame += fps;

            // Only pushes a new progress when the integer frame actually changes, avoiding
            // redundant updates on the in-between ticks.
            if (currentFrame < (int)simulatedFrame)
            {
                float computeProgress = ComputeProgress((int)simulatedFrame);
                PlayProgress(computeProgress, false);
                SetProgress(computeProgress);
                currentFrame = (int)simulatedFrame;
            }
            // Cancellation is only checked between ticks, so the loop can run up to one more
            // second after a cancel.
            await Task.Delay(1000);
        }
    }

    public void AnimateCompletedState()
    {
        // Stops the installation loop before jumping to the final frame, so a pending tick cannot
        // pull progress back.
        _cancellationTokenSource.Cancel();
        // Progress 1 is frame 150, the end of the completed range.
        PlayProgress(1, false);
    }

    public void DiscardAnimation()
    {
        // Only stops the installation loop; the current frame is left as it is.
        _cancellationTokenSource.Cancel();
    }

    private float ComputeProgress(int frame)
    {
        // Normalises a frame to the 0-1 progress range; e.g. frame 107 gives 107/150 ≈ 0.713.
        return (float)frame / TotalFrames;
    }
}
