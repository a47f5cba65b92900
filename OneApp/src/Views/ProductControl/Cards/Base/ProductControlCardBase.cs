/*
 * Serves as the abstract base for product control cards: an 80-high grid holding a rounded black
 * 72-high border filled with an image chosen by the view model. Taps on the background go to the
 * view model's OnTap. A close button is added only when the view model supplies a CloseCommand.
 * Subclasses add their own children after this constructor has built the background. OnTap and
 * OnClose let outside code trigger the same actions.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Effects;
using OneApp.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductControl.Cards.Base;
using FontImageEnum = OneApp.Core.Models.FontImage.FontImageEnum;
using ProductImageType = OneApp.Core.Models.Images.ProductImageType;

namespace OneApp.Views.ProductControl.Cards.Base;

public abstract class ProductControlCardBase : Grid
{
    private ProductControlCardBaseViewModel _viewModel;
    private Border _backgroundContainer = new Border();
    public FontImageButton CloseButton { get; } = new FontImageButton();

    public ProductControlCardBase(ProductControlCardBaseViewModel viewModel)
    {
        BindingContext = viewModel;
        _viewModel = viewModel;
        // The background is 72 high and aligned to the top, leaving 8 below it inside this 80-high
        // grid.
        HeightRequest = 80;
        SetupBackground();
        SetupBackgroundImage();
        SetupCloseIcon();
    }

    public ProductControlCardBaseViewModel ViewModel => _viewModel;

    public void OnTap()
    {
        _viewModel.OnTap();
    }

    public void OnClose()
    {
        // Does nothing when the view model has no close command.
        _viewModel.CloseCommand?.TryExecute();
    }

    private void SetupBackground()
    {
        _backgroundContainer.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(8) };
        _backgroundContainer.StrokeThickness = 0;
        _backgroundContainer.HeightRequest = 72;
        _backgroundContainer.VerticalOptions = LayoutOptions.Start;
        _backgroundContainer.BackgroundColor = RalvinexColors.ActionBlack;
        _backgroundContainer.Margin = new Thickness(16, 0, 16, 0);
        _backgroundContainer.Padding = new Thickness(0);

        var tapGestureRecognizer = new TapGestureRecognizer();
        // Wraps the view model's OnTap in a command so a tap on the background calls it.
        tapGestureRecognizer.Command = new CommunityToolkit.Mvvm.Input.RelayCommand(_viewModel.OnTap);
        _backgroundContainer.GestureRecognizers.Add(tapGestureRecognizer);

        Children.Add(_backgroundContainer);
    }

    private void SetupBackgroundImage()
    {
        var backgroundImage = new CustomImage
        {
            Aspect = Aspect.AspectFill,
            ProductImage = _viewModel.ProductImageType,
            ProductInfo = _viewModel.ProductImageType != null ? _viewModel.Product?.ProductInfo : null,
            LocalImage = _viewModel.ImageType ?? default,
            InputTransparent = true
        };
        _backgroundContainer.Content = backgroundImage;
    }

    private void SetupCloseIcon()
    {
        // Without a command, the button is never configured or added, though the CloseButton
        // property still returns it.
        if (_viewModel.CloseCommand == null)
        {
            return;
        }
        
        CloseButton.FontImage = FontImageEnum.Close;
        CloseButton.VerticalOptions = LayoutOptions.Start;
        CloseButton.HorizontalOptions = LayoutOptions.End;
        CloseButton.HeightRequest = 24;
        CloseButton.WidthRequest = 24;
        // A right margin of 26 places the button inside the card's 16 side margin.
        CloseButton.Margin = new Thickness(0, 10, 26, 0);
        CloseButton.Padding = new Thickness(2);
        CloseButton.BackgroundColor = RalvinexColors.White;
        CloseButton.FontSize = 20;
        CloseButton.OnTapCommand = _viewModel.CloseCommand;
        // Gives the button screen bounds that touch code can hit-test.
        CloseButton.Effects.Add(new ViewScreenBoundsEffect());

        // Added after the background, so it draws on top.
        this.AddWithSpan(CloseButton, 0, 0);
    }
}
