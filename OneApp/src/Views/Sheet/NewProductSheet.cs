/*
 * Shows a swipe sheet for a newly found product with either a muted, non-looping autoplay video or
 * an animated product image above a setup button bound to the product's GoToSetup. The constructor
 * resolves the product type and video URL, then builds the layout, with the video URL choosing the
 * branch. Opened subscribes to the product's Dismissed event and starts the image animation on the
 * main thread. Closed unsubscribes and stops and disconnects the video. On the video path the
 * entry animation starts from MediaOpened instead, and on either path the setup button fades in
 * only after the media has finished animating.
 */
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Models.Products;
using OneApp.Application.Providers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Threading;

namespace OneApp.Views.Sheet;

public class NewProductSheet : SwipeSheetBase
{
    /// <summary>
    /// Static, so one logger is shared by every instance of the sheet.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("NewProductSheet");
    private readonly SetupReadyProduct _product;
    private readonly HeroButton _setupButton = new();
    private readonly Core.Models.Product.ProductType _productType;
    /// <summary>
    /// The image wrapper and the video view both use this height, so both paths reserve the same
    /// space.
    /// </summary>
    private readonly int _productHeightRequest = 340;
    /// <summary>
    /// An empty or null value selects the image path in GenerateDesign.
    /// </summary>
    private string _productVideo;
    /// <summary>
    /// Set only on the video path; Closed nulls it, which OnProductVideoStarted checks after its
    /// delay.
    /// </summary>
    private MediaElement _productVideoView;
    /// <summary>
    /// Set only on the image path; StartAnimationAsync returns early when it is null.
    /// </summary>
    private RalvinexAnimationWrapper _productImageAnimation;

    public NewProductSheet(SetupReadyProduct product, bool imageOnly = false)
    {
        _product = product;
        _productType = ProductTypeFactory.GetProductTypeByFoundProduct(_product.Product);
        // Passing imageOnly forces an empty string, so no video lookup happens and the image path
        // is taken.
        _productVideo = imageOnly ? string.Empty : ProductVideoProvider.GetProductVideoUrlOrNull(_productType, Core.Interfaces.Managers.AppContent.VideoType.NewProductInHome);

        TitleLabel = new HeadlineView { Text = _product.ProductName };
        CenterTitle();

        // Must run after _productVideo is assigned, because GenerateDesign branches on it.
        GenerateDesign();
        _logger.Info($"New product sheet title: {Title}");
    }

    public override void Opened()
    {
        if (_product != null)
        {
            // Subscribed on every open and removed in Closed, so the handler is attached at most
            // once per open/close pair.
            _product.Dismissed += OnProductDismissedAsync;
        }

        // On the video path this returns at once because no image animation exists; that path is
        // driven by MediaOpened.
        UiContext.InvokeOnMainThreadAsync(StartAnimationAsync);
    }

    public override void Closed(bool isCancelled)
    {
        if (_product != null)
        {
            _product.Dismissed -= OnProductDismissedAsync;
        }

        if (_productVideoView != null)
        {
            _productVideoView.Stop();
            _productVideoView.Handler?.DisconnectHandler();
            _productVideoView = null;
        }
    }

    private void GenerateDesign()
    {
        // Row 0 holds the media and row 1 the setup button, both sized to their content.
        var container = new Grid
        {
            RowDefinitions = [new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }]
        };

        Content = container;

        var productImage = new CustomImage
        {
            Opacity = 0,
            ProductImage = ProductImageType.WebsiteSmall,
            ProductType = _product?.Product != null ? ProductTypeFactory.GetProductTypeByFoundProduct(_product.Product) : null
        };

        _logger.Debug(() => $"New product sheet product type: {_product?.Product.FriendlyName}");

        if (_product?.Color?.Id is { } colorId)
        {
            productImage.ProductAssetColorId = colorId;
        }

        // Starts hidden; each path fades it to full opacity over 250 ms after the media animation.
        _setupButton.Opacity = 0;
        _setupButton.Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing16, SharedDimens.Spacing8);
        _setupButton.Text = FeatureResources.SetupNow;

        if (new RelayCommand(_product.GoToSetup) is { } relayCommand)
        {
            _setupButton.Command = relayCommand;
        }

        if (string.IsNullOrEmpty(_productVideo))
        {
            _productImageAnimation = new RalvinexAnimationWrapper(productImage)
            {
                EnteringAnimationType = RalvinexAnimationWrapperTypesEnum.ScaleTranslateAndFade,
                HeightRequest = _productHeightRequest
            };

            container.Add(_productImageAnimation, 0, 0);
        }
        else
        {
            // Starts transparent, at 40% scale and 50 units low; OnProductVideoStarted animates it
            // to full opacity, scale 1 and no offset.
            _productVideoView = new MediaElement
            {
                BackgroundColor = Colors.Transparent,
                ShouldShowPlaybackControls = false,
                Volume = 0,
                ShouldAutoPlay = true,
                ShouldLoopPlayback = false,
                Source = _productVideo,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Opacity = 0,
                Scale = 0.4,
                TranslationY = 50,
                HeightRequest = _productHeightRequest
            };

            _productVideoView.MediaOpened += OnProductVideoStarted;
            container.Add(_productVideoView, 0, 0);
        }

        container.Add(_setupButton, 0, 1);
    }

    private async void OnProductVideoStarted(object sender, EventArgs e)
    {
        // The sheet can close during this 200 ms wait, which nulls the view, hence the check
        // below.
        await Task.Delay(200);

        if (_productVideoView is null)
        {
            return;
        }

        // The entry animation lasts half the video length, e.g. a 4000 ms video gives 2000 ms.
        var duration = _productVideoView.Duration.TotalMilliseconds / 2;
        var slideTask = _productVideoView.TranslateTo(0, 0, (uint)duration, Easing.SinOut);
        var fadeTask = _productVideoView.FadeTo(1, (uint)duration);
        var scaleTask = _productVideoView.ScaleTo(1, (uint)duration, Easing.SinOut);
        // Slide, fade and scale run together; the button fades only after all three finish.
        await Task.WhenAll(slideTask, fadeTask, scaleTask);

        await _setupButton.FadeTo(1, 250);
    }

    private async Task StartAnimationAsync()
    {
        if (_productImageAnimation is null)
        {
            return;
        }

        await _productImageAnimation.ReplayEnterAnimationAsync();
        await _setupButton.FadeTo(1, 250);
    }

    /// <summary>
    /// The product's Dismissed event closes this sheet from outside.
    /// </summary>
    private async void OnProductDismissedAsync(object sender, EventArgs e)
    {
        await RequestDismissFromSheetAsync();
    }
}
