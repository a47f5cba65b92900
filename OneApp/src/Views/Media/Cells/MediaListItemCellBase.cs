/*
 * Builds a 68-high media list row: a tile of a 56-wide image and a title and description stack,
 * plus a more button in a separate auto-width column. A highlight Border sits beneath everything
 * and shows when IsHighlighted is true. A looping playback animation before the title shows when
 * IsPlaying is true. The image area and text stack dim to 0.3 opacity when IsAvailable is false,
 * while the more button does not. Subclasses extend the row through AddTags and
 * InsertLeftMediaContent after the base constructor has built both target containers.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using MPowerKit.Lottie;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Media;
using OneApp.Views.Images;
using Animation = OneApp.Controls.Views.General.AppAnimationView;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using Grid = Microsoft.Maui.Controls.Grid;

namespace OneApp.Views.Media.Cells;

public class MediaListItemCellBase : ContentView
{
    private const double ItemHeight = 68;
    /// <summary>
    /// With the root grid padding of 16 left, 8 right and 6 top and bottom, margins of -17 and -6
    /// stretch the highlight 1 past the left edge, 9 past the right and exactly to the top and
    /// bottom edges.
    /// </summary>
    private const double SideMargin = -17;
    private const double HighlitedItemTopMargin = -6;
    /// <summary>
    /// Applied to the 40 by 40 animation on its left, top and bottom, this leaves a 30 wide, 20
    /// high layout footprint, matching the title row's 20 height.
    /// </summary>
    private const double AnimationMargin = -10;

    private readonly StackLayout _contentStack;
    private readonly Grid _leftMediaContentGrid;

    public MediaListItemCellBase()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        HeightRequest = ItemHeight;

        SupplyItemGestures();

        var rootGrid = CreateRootGrid();

        // The star column takes the tile and the highlight, and the auto column sizes to the more
        // button.
        rootGrid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto }
        };

        var mediaTileGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };

        Content = rootGrid;
        AccessibilityHelper.SetIsInAccessibleTree(rootGrid, false);

        // Added before the tile grid, so in this Grid it is layered under the tile; it spans both
        // columns to cover the more button area too.
        var nowPlayingView = CreateNowPlayingBackground();
        rootGrid.AddWithSpan(nowPlayingView, 0, 0, columnSpan: 2);

        rootGrid.Add(mediaTileGrid);

        mediaTileGrid.SetBinding(AccessibilityBehaviour.DescriptionProperty, "TitleVM.Text");

        _leftMediaContentGrid = CreateLeftImageViewGrid();
        // Column 0 is auto so the image keeps its width, and the text stack fills the star column
        // 1.
        mediaTileGrid.Add(_leftMediaContentGrid, 0, 0);

        _contentStack = CreateContentStackLayout();
        mediaTileGrid.Add(_contentStack, 1, 0);

        var seeMoreButton = CreateSeeMoreButton();
        // Placing the button directly in the root grid keeps it outside the opacity triggers on
        // the image grid and text stack.
        rootGrid.Add(seeMoreButton, 1, 0);
    }

    public void AttachViewModel(MediaListItemCellViewModelBase viewModel)
    {
        BindingContext = viewModel;
    }

    /// <summary>
    /// Appends after the title row and description, so tags always come last in the text stack.
    /// </summary>
    protected void AddTags(TagsListView tags)
    {
        _contentStack.Children.Add(tags);
    }

    /// <summary>
    /// Index 0 puts the view beneath the image view in the same Grid cell, and the grid's opacity
    /// triggers dim it too.
    /// </summary>
    protected void InsertLeftMediaContent(View view)
    {
        _leftMediaContentGrid.Children.Insert(0, view);
    }

    private Grid CreateRootGrid()
    {
        return new Grid
        {
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(16, 6, 8, 6),
            ColumnSpacing = 0,
        };
    }

    private void SupplyItemGestures()
    {
        var tapGestureRecognizer = new TapGestureRecognizer();
        GestureRecognizers.Add(tapGestureRecognizer);
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CommandParameter");
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, "Command");
        this.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, "CommandParameter");
    }

    /// <summary>
    /// Only a bound true or false matches a trigger, so a null or missing IsAvailable applies
    /// neither and opacity stays at its default.
    /// </summary>
    private void AddOpacityTriggers(VisualElement element)
    {
        var availableTrigger = new DataTrigger(typeof(VisualElement))
            { Binding = new Binding("IsAvailable"), Value = true };
        availableTrigger.Setters.Add(new Setter { Property = OpacityProperty, Value = 1 });

        var unavailableTrigger = new DataTrigger(typeof(VisualElement))
            { Binding = new Binding("IsAvailable"), Value = false };
        unavailableTrigger.Setters.Add(new Setter { Property = OpacityProperty, Value = 0.3 });

        element.Triggers.Add(availableTrigger);
        element.Triggers.Add(unavailableTrigger);
    }

    private Border CreateNowPlayingBackground()
    {
        var nowPlayingView = new Border
        {
            BackgroundColor = Colors.LightGray.MultiplyAlpha(0.7f),
            Margin = new Thickness(SideMargin, HighlitedItemTopMargin, SideMargin, HighlitedItemTopMargin),
            IsVisible = false
        };

        // The false default is replaced by the IsHighlighted binding once a context is set.
        nowPlayingView.SetBinding(IsVisibleProperty, "IsHighlighted");
        return nowPlayingView;
    }

    private Grid CreateLeftImageViewGrid()
    {
        var leftGrid = new Grid();

        var imageView = new MediaImageView(56)
        {
            VerticalOptions = LayoutOptions.Center
        };

        imageView.SetBinding(BindingContextProperty, "ImageVM");
        leftGrid.Children.Add(imageView);

        AddOpacityTriggers(leftGrid);

        return leftGrid;
    }

    private StackLayout CreateContentStackLayout()
    {
        Unfinished.Tidal.FUTURE(
            "This is a quick solution which requires negative margins to fill the space" +
            "for the future we may want to remove those as generally they are not a good idea");

        // The 16 horizontal padding separates the text from the image.
        var contentStack = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(16, 0) };

        var titleStack = new StackLayout
            { Orientation = StackOrientation.Horizontal, HeightRequest = 20, Spacing = 0 };

        // Reverse repeat mode with a count of int.MaxValue plays the indicator forward and back
        // for as long as it stays visible.
        var mediaPlaybackStatusAnimation = new Animation
        {
            AnimationType = LottieAnimationTypes.MediaPlaybackIndicator,
            RepeatMode = RepeatMode.Reverse,
            Speed = 1,
            RepeatCount = int.MaxValue,
            WidthRequest = 40,
            HeightRequest = 40,
            Margin = new Thickness(AnimationMargin, AnimationMargin, 0, AnimationMargin),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };

        mediaPlaybackStatusAnimation.SetBinding(IsVisibleProperty, "IsPlaying");
        titleStack.Children.Add(mediaPlaybackStatusAnimation);

        // FillAndExpand gives the title whatever width the animation leaves, and tail truncation
        // keeps it on one row.
        var titleLabel = new B12Label()
        {
            Margin = new Thickness(0),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            LineBreakMode = LineBreakMode.TailTruncation
        };

        titleLabel.SetupBindings();
        titleLabel.SetBinding(BindingContextProperty, "TitleVM");
        titleStack.Children.Add(titleLabel);
        contentStack.Children.Add(titleStack);

        var descriptionLabel = new B21Label();
        contentStack.Children.Add(descriptionLabel);

        descriptionLabel.SetupBindings();
        descriptionLabel.SetBinding(BindingContextProperty, "DescriptionVM");

        AddOpacityTriggers(contentStack);

        return contentStack;
    }

    private View CreateSeeMoreButton()
    {
        var seeMoreButton = new IconButton { HorizontalOptions = LayoutOptions.End };
        seeMoreButton.SetupBindings();
        seeMoreButton.SetBinding(BindingContextProperty, "MoreButtonVM");

        return seeMoreButton;
    }
}
