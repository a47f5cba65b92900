/*
 * Builds a scrolling promotion screen entirely in code, taking all text, images and navigation
 * from the one view model passed to the constructor. The constructor stores the view model and
 * builds the lower info card early so it can be kept as a field. SetupUI then stacks a header, two
 * gradient cards and a button stack over a background image inside a scroll view, and lays a dark
 * strip over the top edge. Labels and buttons are bound to view-model properties through
 * AttachViewModel. Tapping the arrow area in the header runs ScrollToBottom, which uses the stored
 * scroll view and card to bring that card into view.
 */
using CommunityToolkit.Mvvm.Input;

using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Styles.Labels;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Music;
using OneApp.Styles;
using Colors = OneApp.Styles.RalvinexColors;

using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;

namespace OneApp.Views.Music;

/// <summary>
/// Builds its whole visual tree once, at construction; nothing is rebuilt later, so content changes
/// must come through the attached view models.
/// </summary>
public class TidalWelcomeView : ContentView
{
    /// <summary>
    /// Supplies the view model for every child and the two commands, and is read by all builder
    /// methods, so it must be set before any of them run.
    /// </summary>
    private readonly TidalPromoViewModel _viewModel;
    /// <summary>
    /// Created in the constructor and filled in SetupUI; kept as a field so ScrollToBottom can
    /// scroll it.
    /// </summary>
    private readonly ScrollView _mainScrollView;
    /// <summary>
    /// Kept as a field because ScrollToBottom reads its Y position to pick the scroll target.
    /// </summary>
    private readonly Grid _bottomInfoGradientCard;

    /// <summary>
    /// Height of the empty spacer under the buttons, and also the gap left above the lower card
    /// when ScrollToBottom scrolls to it.
    /// </summary>
    const int BottomSpacing = 50;

    /// <summary>
    /// Order matters: the view model is stored before GetBottomInfoGradientCard and SetupUI, which
    /// both dereference _viewModel, and the card must exist before SetupUI places it in the stack.
    /// </summary>
    public TidalWelcomeView(TidalPromoViewModel viewModel)
    {
        _mainScrollView = new ScrollView();

        // The same object becomes both the binding context and the field that the builder methods
        // read.
        BindingContext = _viewModel = viewModel;
        this.SetupControlBaseBindings();

        // Built here rather than in SetupUI because a readonly field can only be assigned in the
        // constructor.
        _bottomInfoGradientCard = GetBottomInfoGradientCard();

        SetupUI();

    }

    /// <summary>
    /// Layers two grids: the inner one puts the image and the content stack in one cell so the
    /// content overlays the image, and the outer one puts the scroll view and a fixed-height dark
    /// strip in one cell.
    /// </summary>
    void SetupUI()
    {
        // A scale of 1.2 with AspectFill makes the image fill the width and draw slightly past its
        // bounds; it sits behind the content stack because both share one grid cell.
        var topBlurImage = new CustomImage
        {
            Aspect = Aspect.AspectFill,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            LocalImage = OneApp.Core.Models.Images.ImageType.TIDAL_TOPBLUR_LOGO,
            Scale = 1.2,
        };

        // On iOS only, a negative top margin pulls the image up by Spacing64.
        if(DeviceInfo.Platform.Equals(DevicePlatform.iOS))
        {
            topBlurImage.Margin = new Thickness(0, -SharedDimens.Spacing64, 0, 0);
        }

        var header = GetHeaderGrid();
        var topInfoGradientCard = GetTopInfoGradientCard();
        // Empty spacer that leaves BottomSpacing (50) units below the last button, so the content
        // does not end flush with the bottom of the scroll area.
        var marginBottomStack = new StackLayout
        {
            HeightRequest = BottomSpacing
        };

        // Children are laid out top to bottom in this order; ScrollToBottom relies on
        // _bottomInfoGradientCard being a child of this stack.
        var innerMainStack = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Children =
            {
                header,
                topInfoGradientCard,
                _bottomInfoGradientCard,
                GetButtonStack(),
                marginBottomStack
            },
        };

        var mainGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            Children =
            {
                topBlurImage,
                innerMainStack
            }
        };

        _mainScrollView.Background = Colors.RalvinexBlack;
        _mainScrollView.VerticalOptions = LayoutOptions.Fill;
        _mainScrollView.HorizontalOptions = LayoutOptions.Fill;

        // The scroll bar is hidden, and margin and padding are zeroed so scroll offsets start at
        // the top of the grid content.
        _mainScrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        _mainScrollView.Margin = new Thickness(0);
        _mainScrollView.Padding = new Thickness(0);

        _mainScrollView.Content = mainGrid;

        // Shares one grid cell with the scroll view, so its 70-unit height covers the top of
        // whatever is scrolled beneath it.
        var topBlackColor = new Border
        {
            HeightRequest = 70,
            Background = Colors.TopBlackGradientBrush,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Black
        };

        var tidalWelcomeGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            Children =
            {
                _mainScrollView,
                topBlackColor // Have to be last so that the top back color will be shown above the scrollview
            }
        };

        Content = tidalWelcomeGrid;
    }

    /// <summary>
    /// Builds three buttons stacked vertically, each taking its look and action from its own view
    /// model, with a Spacing48 gap above them.
    /// </summary>
    private StackLayout GetButtonStack()
    {
        var trialButton = new HeroButton
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Padding = new Thickness(20, 0),
        };
        // The button takes its text and command from the attached view model; the view only sets
        // layout here.
        trialButton.AttachViewModel(_viewModel.NavigateToTrialStartButtonVM);
        var loginButton = new PrimaryButton
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
        };
        loginButton.AttachViewModel(_viewModel.NavigateToTidalLoginButtomVM);
        var returnButton = new HeroButton
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Padding = new Thickness(20, 0),
        };
        returnButton.AttachViewModel(_viewModel.NavigateToTidalLoginAfterReturningFromCampaignButtomVM);

        return new StackLayout
        {
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(0, SharedDimens.Spacing48, 0, 0),
            Children =
            {
                trialButton,
                loginButton,
                returnButton,
            }
        };
    }

    /// <summary>
    /// Returns the top section: a logo, an explanatory heading capped at three lines, a tappable
    /// label-and-arrow that scrolls down, and a button stack.
    /// </summary>
    private StackLayout GetHeaderGrid()
    {
        const int iconHeight = 80;
        var TidalLogo = new CustomImage
        {
            Aspect = Aspect.AspectFill,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start,
            HeightRequest = iconHeight,
            LocalImage = OneApp.Core.Models.Images.ImageType.TIDAL_BLACK_LOGO,
            Margin = new Thickness(0, SharedDimens.Spacing32, 0, 0),
        };

        var h4LabelTextView = new H4Label
        {
            TextColor = Colors.White,
            HorizontalTextAlignment = TextAlignment.Center,
            MaxLines = 3,
            Margin = new Thickness(SharedDimens.Spacing64, SharedDimens.Spacing80, SharedDimens.Spacing64, 0) 
        };
        h4LabelTextView.AttachViewModel(_viewModel.HeaderExplanationTextLabelVM);

        var curvedArrowLabel = new B22Label
        {
            TextColor = Colors.White, 
            HorizontalTextAlignment = TextAlignment.Center
        };
        curvedArrowLabel.AttachViewModel(_viewModel.LearnMoreLabelVM);

        var curvedArrow = new CustomImage
        {
            LocalImage = OneApp.Core.Models.Images.ImageType.CURVED_ARROW_DOWN,
        };

        var curvedArrowContainer = new StackLayout
        {
            Margin = new Thickness(0, SharedDimens.Spacing36, 0, 0),
            Children =
            {
                curvedArrowLabel,
                curvedArrow
            }
        };

        // RelayCommand wraps the parameterless ScrollToBottom, so a tap anywhere in the
        // label-and-arrow container starts the scroll.
        var tapGesture = new TapGestureRecognizer
        {
            Command = new RelayCommand(ScrollToBottom)
        };

        curvedArrowContainer.GestureRecognizers.Add(tapGesture);

        return new StackLayout
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 10,
            Margin = new Thickness(0, SharedDimens.Spacing80, 0, 0),
            Children =
            {
                TidalLogo,
                h4LabelTextView,
                curvedArrowContainer,
                GetButtonStack()
            }
        };
    }

    /// <summary>
    /// Returns the upper card: a rounded gradient BoxView behind a stack holding a heading, a note,
    /// five bullet rows, a find-out-more link and a closing note, all in one grid cell so the text
    /// overlays the background.
    /// </summary>
    private Grid GetTopInfoGradientCard()
    {
        // Draws the gradient brush and stretches across the card, whose width is set by the grid's
        // Spacing16 side margins.
        var gradientBackground = new BoxView
        {
            CornerRadius = SharedDimens.SmallCornerRadius,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Yellow,
            Background = Colors.TidalCardGradientBrush,
            HorizontalOptions = LayoutOptions.Fill,
        };

        var topTextLabel = new H3Label
        {
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, 0, 0),
        };
        topTextLabel.AttachViewModel(_viewModel.TidalSubscriptionLabelVM);
        var topBulletLabel = new B21Label
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(SharedDimens.Spacing32, 0, SharedDimens.Spacing32, 0),
        };
        topBulletLabel.AttachViewModel(_viewModel.OnlyAvailableForNewUsersLabelVM);


        // The first two bullet rows use ImageLabel's default style; the last three pass GRAPHIC.
        var bulletLabel1 = new ImageLabel(_viewModel.BulletLabelVM1);
        var bulletLabel2 = new ImageLabel(_viewModel.BulletLabelVM2);
        var bulletLabel3 = new ImageLabel(_viewModel.BulletLabelVM3, ImageLabelStyleType.GRAPHIC);
        var bulletLabel4 = new ImageLabel(_viewModel.BulletLabelVM4, ImageLabelStyleType.GRAPHIC);
        var bulletLabel5 = new ImageLabel(_viewModel.BulletLabelVM5, ImageLabelStyleType.GRAPHIC);

        // Spacing16 goes between rows, and Spacing32 margins on the left, top and right inset the
        // rows from the card edge.
        var bulletLabelStack = new StackLayout
        {
            Children =
            {
                bulletLabel1,
                bulletLabel2,
                bulletLabel3,
                bulletLabel4,
                bulletLabel5

            },
            Spacing = SharedDimens.Spacing16,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, SharedDimens.Spacing32, 0)
        };

        var findOutMoreOnProductsLabel = GetFindOutMoreLabel();

        var availableOutsideSpainLabel = new B21Label
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, SharedDimens.Spacing32, 0),
        };
        availableOutsideSpainLabel.AttachViewModel(_viewModel.OnlyAvailableTroughTidalLabelVM);

        var innerGradientStack = new StackLayout
        {
            Children =
            {
                topTextLabel,
                topBulletLabel,
                bulletLabelStack,
                findOutMoreOnProductsLabel,
                availableOutsideSpainLabel
            },
        };


        return new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing64, SharedDimens.Spacing16, 0),
            Children =
            {
                gradientBackground,
                innerGradientStack,
            },
        };
    }

    /// <summary>
    /// Returns the lower card, built like the upper one but with a description and three product
    /// rows; its grid is centered rather than filled.
    /// </summary>
    private Grid GetBottomInfoGradientCard()
    {
        var gradientBackground = new BoxView
        {
            CornerRadius = SharedDimens.SmallCornerRadius,
            Background = Colors.TidalSecondaryCardGradientBrush,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            BackgroundColor = Microsoft.Maui.Graphics.Colors.Red
        };

        var topTextLabel = new H3Label
        {
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, 0, 0),
        };
        topTextLabel.AttachViewModel(_viewModel.TidalSupportedProductsLabelVM);

        var descriptionOnSupportedProducts = new B11Label
        {
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            MaxLines = 0,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, SharedDimens.Spacing32, 0),
        };
        descriptionOnSupportedProducts.AttachViewModel(_viewModel.ProductSupportDescription);

        // Each ImageLabel takes its content straight from the constructor argument, so no
        // AttachViewModel call is needed.
        var productNameLabelStack = new StackLayout
        {
            Children =
            {
                new ImageLabel(_viewModel.ProductNameLabelVM1),
                new ImageLabel(_viewModel.ProductNameLabelVM2),
                new ImageLabel(_viewModel.ProductNameLabelVM3)
            },
            Spacing = SharedDimens.Spacing16,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, SharedDimens.Spacing32, 0)
        };

        var findOutMoreOnProductsLabel = GetFindOutMoreLabel();

        // With Spacing 0, the vertical gaps come only from each child's own Spacing32 top margin.
        var innerGradientStack = new StackLayout
        {
            Children =
            {
                topTextLabel,
                descriptionOnSupportedProducts,
                productNameLabelStack,
                findOutMoreOnProductsLabel
            },
            Spacing = 0
        };

        return new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing64, SharedDimens.Spacing16, 0),
            Children =
            {
                gradientBackground,
                innerGradientStack,
            },
        };
    }

    /// <summary>
    /// Builds a horizontal row of a label and a forward icon; both cards call it, so each gets its
    /// own instance bound to the same NavigateToFAQTextVM and command.
    /// </summary>
    private StackLayout GetFindOutMoreLabel()
    {
        var findOutMoreOnProductsLabel = new B12Label
        {
            TextColor = Colors.White,
            BackgroundColor = Colors.Transparent,
            MaxLines = 0,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
        };
        findOutMoreOnProductsLabel.AttachViewModel(_viewModel.NavigateToFAQTextVM);

        var arrowIcon = new CustomImage
        {
            LocalImage = OneApp.Core.Models.Images.ImageType.EMBLA2023_ICON_FORWARD,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
        };

        var labelContainer = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            Spacing = 0,
            Margin = new Thickness(SharedDimens.Spacing32, SharedDimens.Spacing32, 0, 0),
            Children =
            {
                findOutMoreOnProductsLabel,
                arrowIcon
            }
        };

        // The recognizer is on the container, so tapping either the text or the arrow runs
        // NavigateToFindOutMoreCommand.
        var firstTapRecognizer = new TapGestureRecognizer
        {
            Command = _viewModel.NavigateToFindOutMoreCommand
        };

        labelContainer.GestureRecognizers.Add(firstTapRecognizer);
        return labelContainer;
    }

    /// <summary>
    /// Declared async void because RelayCommand wraps a synchronous Action; the await hands control
    /// back to the UI loop while the animated scroll runs.
    /// </summary>
    async void ScrollToBottom()
    {
        // Y is measured within the card's parent stack, which starts at the top of the scrolled
        // grid; a Y of 900, for example, gives a target of 900 - 50 = 850.
        double toY = _bottomInfoGradientCard.Y;
        // Subtracting BottomSpacing leaves 50 units of the content above the card visible, and the
        // final true animates the scroll.
        await _mainScrollView.ScrollToAsync(0, toY - BottomSpacing, true);
    }
}
