using OneApp.Core.Models.Animation;

namespace OneApp.Styles;

/// <summary>
/// The logo animations the design-system example pages show on a cell: the app's own logo animation.
/// </summary>
public static class ApplicationQRCodeTypes
{
    public const LottieAnimationTypes MelteFenLogo = LottieAnimationTypes.SplashLoadingLogo;
}
