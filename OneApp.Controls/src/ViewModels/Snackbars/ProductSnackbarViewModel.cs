using System.Windows.Input;

using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.Snackbars;

/// <summary>
/// Snackbar for a product, with a headline, a description and an optional tap command.
/// </summary>
public class ProductSnackbarViewModel : SnackbarBaseViewModel
{
    #region Variables

    /// <summary>
    /// The headline text.
    /// </summary>
    private string _headline;

    /// <summary>
    /// The description text
    /// </summary>
    private string _description;

    private ProductInfo _productInfo;

    private FontImageEnum? _featureFontIcon = FontImageEnum.None;
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="ProductSnackbarViewModel"/> class.
    /// </summary>
    /// <param name="headlineText">The headline text.</param>
    /// <param name="description">Description</param>
    /// <param name="productInfo">Product info</param>
    public ProductSnackbarViewModel(string headlineText, string description, ProductInfo productInfo = null)
    {
        Headline = headlineText;
        Description = description;
        ProductInfo = productInfo;
        // Stays on screen for five seconds by default, unlike the other snackbars, which leave the
        // duration at its default.
        DurationInSeconds = 5;
    }
    #endregion

    #region Public properties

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

    /// <summary>
    /// Gets or sets the description text
    /// </summary>
    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    /// <summary>
    /// Gets or sets the product info 
    /// </summary>
    public ProductInfo ProductInfo
    {
        get => _productInfo;
        set => Set(ref _productInfo, value);
    }

    /// <summary>
    /// Command and CommandParameter are plain properties with no change notification, so assign
    /// them before binding.
    /// </summary>
    public ICommand Command { get; set; }

    public object CommandParameter { get; set; }
    #endregion
}
