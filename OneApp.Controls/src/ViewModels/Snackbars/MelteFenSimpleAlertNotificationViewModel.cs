using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.Snackbars;

/// <summary>
/// Smallest snackbar variant: a headline with an optional image or font icon, no buttons and no
/// description.
/// </summary>
public class MelteFenSimpleAlertNotificationViewModel : SnackbarBaseViewModel
{
    /// <summary>
    /// The headline text.
    /// </summary>
    private string _headline;

    /// <summary>
    /// The snackbar's feature icon.
    /// </summary>
    private ImageType? _featureIcon = ImageType.None;
    /// <summary>
    /// Starts at None; a null value can still be set, since there is no fallback here.
    /// </summary>
    private FontImageEnum? _featureFontIcon = FontImageEnum.None;

    public MelteFenSimpleAlertNotificationViewModel(string headlineText)
    {
        // DurationInSeconds is not set here and keeps its default.
        Headline = headlineText;
    }

    /// <summary>
    /// Gets or sets the snackbar's feature icon.
    /// </summary>
    public ImageType? FeatureIcon
    {
        get => _featureIcon;
        set => Set(ref _featureIcon, value);
    }
    /// <summary>
    /// Gets or sets the snackbar's font icon.
    /// </summary>
    public FontImageEnum? FeatureFontIcon
    {
        get => _featureFontIcon;
        set => Set(ref _featureFontIcon, value);
    }
    /// <summary>
    /// Gets or sets the snackbar's headline text.
    /// </summary>
    public string Headline
    {
        get => _headline;
        set => Set(ref _headline, value);
    }

}
