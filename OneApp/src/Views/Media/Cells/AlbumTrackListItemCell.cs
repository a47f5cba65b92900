/*
 * Lays out one album track row as a three-column grid: track number, title block and a more
 * button, over a grey highlight that spans all three columns. Each child gets a sub-view-model
 * from the cell's binding context through its own BindingContext binding. A tap on the row runs
 * the context's Command with its CommandParameter, and the same pair is bound to the accessibility
 * behaviour. The title text doubles as the row's accessibility description.
 */
using OneApp.Controls.ViewModels.Labels;
using CommunityToolkit.Maui.Markup;
using MPowerKit.Lottie;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Animation;
using OneApp.Styles;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Helpers;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;
using OneApp.Controls.Views.Media;

namespace OneApp.Views.Media.Cells;

public class AlbumTrackListItemCell : ContentView
{
    /// <summary>
    /// Pulls the highlight past the grid padding: with 16 left and 8 right padding, -17 reaches 1
    /// dp beyond the left edge and 9 dp beyond the right.
    /// </summary>
    private const double SideMargin = -17D;
    /// <summary>
    /// Cancels the grid's 6 dp top and bottom padding so the highlight fills the full row height.
    /// </summary>
    private const double HighlitedItemTopMargin = -6D;
    /// <summary>
    /// Applied to the 40 dp ripple on left, top and bottom so it takes up only 30 × 20 dp in the 20
    /// dp title row.
    /// </summary>
    private const double AnimationMargin = -10;

    public AlbumTrackListItemCell()
    {
        this.SetupControlBaseBindings();

        // The background is added first so the later children are drawn on top of it.
        Grid grid = new()
        {
            Padding = new Thickness(16, 6, 8, 6),
            ColumnSpacing = 0,
            Children =
            {
                CreateNowPlayingBackground().Column(0).ColumnSpan(3),
                CreateTrackNumberView().Column(0),
                CreateTextContent().Column(1),
                CreateMoreButton().Column(2),
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            }
        };

        Content = grid;

        // The binding path is nested, so the description follows TitleVM.Text on the cell's
        // binding context.
        grid.Bind(AccessibilityBehaviour.DescriptionProperty, nameof(AlbumTrackListItemCellViewModel.TitleVM) + "." + nameof(LabelViewModel.Text));

        SupplyItemGestures();
    }

    private Border CreateNowPlayingBackground()
    {
        // Starts hidden, so no highlight shows until IsHighlighted binds true.
        Border content = new()
        {
            BackgroundColor = Colors.LightGray.MultiplyAlpha(0.7f),
            Margin = new Thickness(SideMargin, HighlitedItemTopMargin, SideMargin, HighlitedItemTopMargin),
            IsVisible = false
        };
        content.Bind(IsVisibleProperty, nameof(AlbumTrackListItemCellViewModel.IsHighlighted));
        return content;
    }

    /// <summary>
    /// Attaches the tap to the whole cell, not to a child, so any tap inside the row outside the
    /// more button fires the command.
    /// </summary>
    private void SupplyItemGestures()
    {
        TapGestureRecognizer cellClickRecognizer_ = new();
        GestureRecognizers.Add(cellClickRecognizer_);

        cellClickRecognizer_.Bind(TapGestureRecognizer.CommandProperty, nameof(AlbumTrackListItemCellViewModel.Command));
        cellClickRecognizer_.Bind(TapGestureRecognizer.CommandParameterProperty, nameof(AlbumTrackListItemCellViewModel.CommandParameter));

        // Gives the accessibility behaviour the same command and parameter as the tap, so both
        // paths run the same action.
        this.Bind(AccessibilityBehaviour.AndroidCommandProperty, nameof(AlbumTrackListItemCellViewModel.Command));
        this.Bind(AccessibilityBehaviour.AndroidCommandParameterProperty, nameof(AlbumTrackListItemCellViewModel.CommandParameter));
    }

    private View CreateTextContent()
    {
        // Each label's BindingContext is rebound to its own sub-view-model, so the paths set up by
        // SetupBindings resolve against that object.
        B11Label titleLabel = new();
        titleLabel.SetupBindings();
        titleLabel.Bind(BindableObject.BindingContextProperty, nameof(AlbumTrackListItemCellViewModel.TitleVM));

        B21Label descriptionLabel = new();
        descriptionLabel.SetupBindings();
        descriptionLabel.Bind(BindableObject.BindingContextProperty, nameof(AlbumTrackListItemCellViewModel.DescriptionVM));

        TagsListView tagsListView = new();
        tagsListView.Bind(BindableObject.BindingContextProperty, nameof(AlbumTrackListItemCellViewModel.TagsVM));

        return new StackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Spacing = 0,
            Padding = new Thickness(16, 0, 8, 0),
            Children =
            {
                new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HeightRequest = 20,
                    Spacing = 0,
                    Children =
                    {
                        new AppAnimationView
                        {
                            // Plays back and forth for int.MaxValue cycles and is visible only
                            // while IsPlaying is true.
                            AnimationType = LottieAnimationTypes.Ripple,
                            RepeatMode = RepeatMode.Reverse,
                            Speed = 1,
                            RepeatCount = int.MaxValue,
                            WidthRequest = 40,
                            HeightRequest = 40,
                            Margin = new Thickness(AnimationMargin, AnimationMargin, 0, AnimationMargin),
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.Center,
                        }.Bind(IsVisibleProperty, nameof(AlbumTrackListItemCellViewModel.IsPlaying)),
                        titleLabel,
                    }
                },
                new StackLayout
                {
                    Margin = new Thickness(0, 2, 0, 0),
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        descriptionLabel,
                        tagsListView
                    }
                }
            }
        };
    }

    private View CreateTrackNumberView()
    {
        var content = new ThumbnailTrackNumberView
        {
            VerticalOptions = LayoutOptions.Center
        };
        // Track number sits in the Auto-width first column, so its measured width sets where the
        // text column begins.
        content.Bind(BindableObject.BindingContextProperty, nameof(AlbumTrackListItemCellViewModel.TrackNumberVM));
        return content;
    }

    private View CreateMoreButton()
    {
        // Placed in the Auto-width last column and aligned to the end, so it stays at the row's
        // right edge.
        var content = new IconButton
        {
            HorizontalOptions = LayoutOptions.End,
        };
        content.SetupBindings();
        content.Bind(BindableObject.BindingContextProperty, nameof(AlbumTrackListItemCellViewModel.MoreButtonVM));
        return content;
    }
}
