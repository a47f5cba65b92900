/*
 * Helpers that place a Lottie upload-progress animation over an image content page's top area and
 * switch it on or off while the image shrinks. Call InjectLoadingTop first to create the view the
 * other two helpers take. StartInstantLoading applies the state at once. SetLoadingTopState plays
 * or stops the animation and scales the image over 250 ms.
 */
using MPowerKit.Lottie;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;

namespace OneApp.Layouts.Archetypes.Helpers;

public static class CommonArchetypeHelper
{
    /// <summary>
    /// While loading, the image shrinks to 82% of its size.
    /// </summary>
    private const double ScaleDownImageFactor = 0.82;

    public static AppAnimationView InjectLoadingTop(
        this ImageContentArchetype page)
    {
        // The animation starts hidden and paused. REVERSE makes each repeat play backwards.
        var animationViewTop = new AppAnimationView
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            AnimationType = Core.Models.Animation.LottieAnimationTypes.UploadProgress,
            AutoPlay = false,
            RepeatMode = RepeatMode.REVERSE
        };

        page.TopContainerGrid.Children.Add(animationViewTop);

        return animationViewTop;
    }

    public static void StartInstantLoading(
        this ImageContentArchetype page,
        AppAnimationView animationView,
        CustomImage image,
        bool isLoading,
        bool showProgress)
    {
        // Visible only when loading without progress. For example, isLoading=true with
        // showProgress=false gives visible and scale 0.82. Any other pair gives hidden and scale
        // 1.
        animationView.IsVisible = isLoading && !showProgress;
        animationView.AutoPlay = true;
        image.Scale = isLoading && !showProgress ? ScaleDownImageFactor : 1;
    }

    public static void SetLoadingTopState(
        this ImageContentArchetype page,
        AppAnimationView animationView,
        CustomImage image,
        bool isLoading,
        bool showProgress)
    {
        animationView.AutoPlay = false;

        // Plays from the start only when the animation is hidden now and is about to be shown.
        // Every other case stops it.
        if (!animationView.IsVisible && !showProgress && isLoading)
        {
            animationView.PlayProgress(0f, false);
        }
        else
        {
            animationView?.Stop();
        }

        animationView.IsVisible = isLoading && !showProgress;

        // Unlike StartInstantLoading, the scale here depends only on isLoading. So isLoading=true
        // with showProgress=true hides the animation but still shrinks the image to 0.82.
        _ = image.ScaleTo(isLoading ? ScaleDownImageFactor : 1, 250);
    }
}
