/*
 * Shows the current track's title and artist between tappable icons: favourite in the left column,
 * and queue and CD changer sharing the right column. Bindable properties drive it all. Each bool
 * callback ignores a change that leaves the value the same, then either switches an icon animation
 * or shows or hides an icon and re-places the text sliders. Setting TrackViewModel fades both
 * texts out, swaps them, repositions the title and fades back in. The constructor builds the
 * grid's columns and rows before adding any child, since every child is placed by row and column
 * index.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Views.Animations;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Playback;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.Views.Player.Animations;

namespace OneApp.Views.Player;

public class PlayerMetaTextView : Grid
{
    /// <summary>
    /// Any new value, including null, starts the fade-out, swap and fade-in text update through
    /// OnTrackViewModelChanged.
    /// </summary>
    public static readonly BindableProperty TrackViewModelProperty =
    BindableProperty.Create(nameof(TrackViewModel),
            typeof(PlayerTrackMetadata),
            typeof(PlayerMetaTextView),
            default(PlayerTrackMetadata),
            BindingMode.TwoWay,
            propertyChanged: OnTrackViewModelChanged);

    public PlayerTrackMetadata TrackViewModel
    {
        get => (PlayerTrackMetadata)GetValue(TrackViewModelProperty);
        set => SetValue(TrackViewModelProperty, value);
    }

    private LabelSlider _titleSlider;
    private LabelSlider _subTitleSlider;

    public static readonly BindableProperty QueueVisibleProperty =
            BindableProperty.Create(nameof(QueueVisible),
                    typeof(bool),
                    typeof(PlayerMetaTextView),
                    false,
                    BindingMode.TwoWay,
                    propertyChanged: OnQueueVisibleChanged);

    public bool QueueVisible
    {
        get => (bool) GetValue(QueueVisibleProperty);
        set => SetValue(QueueVisibleProperty, value);
    }

    public static readonly BindableProperty IsFavouriteProperty =
            BindableProperty.Create(nameof(IsFavourite),
                    typeof(bool),
                    typeof(PlayerMetaTextView),
                    false,
                    BindingMode.TwoWay,
                    propertyChanged: OnIsFavouriteChanged);

    public bool IsFavourite
    {
        get => (bool)GetValue(IsFavouriteProperty);
        set => SetValue(IsFavouriteProperty, value);
    }

    /// <summary>
    /// Defaults to true, matching the queue icon being visible from construction; because the
    /// callback skips unchanged values, the icon only hides once this becomes false.
    /// </summary>
    public static readonly BindableProperty SourceHaveQueueProperty =
            BindableProperty.Create(nameof(SourceHaveQueue),
                    typeof(bool),
                    typeof(PlayerMetaTextView),
                    true,
                    BindingMode.TwoWay,
                    propertyChanged: OnSourceHaveQueueChanged);

    public bool SourceHaveQueue
    {
        get => (bool)GetValue(SourceHaveQueueProperty);
        set => SetValue(SourceHaveQueueProperty, value);
    }

    /// <summary>
    /// Defaults to false, matching SetupCDChanger hiding the icon at construction.
    /// </summary>
    public static readonly BindableProperty ProductHasCDChangerProperty =
            BindableProperty.Create(nameof(ProductHasCDChanger),
                    typeof(bool),
                    typeof(PlayerMetaTextView),
                    false,
                    BindingMode.TwoWay,
                    propertyChanged: OnProductHasCDChangerChanged);

    public bool ProductHasCDChanger
    {
        get => (bool)GetValue(ProductHasCDChangerProperty);
        set => SetValue(ProductHasCDChangerProperty, value);
    }

    public static readonly BindableProperty SourceHaveFavouriteProperty =
            BindableProperty.Create(nameof(SourceHaveFavourite),
                    typeof(bool),
                    typeof(PlayerMetaTextView),
                    true,
                    BindingMode.TwoWay,
                    propertyChanged: OnSourceHaveFavouriteChanged);

    public bool SourceHaveFavourite
    {
        get => (bool)GetValue(SourceHaveFavouriteProperty);
        set => SetValue(SourceHaveFavouriteProperty, value);
    }

    /// <summary>
    /// Queue and CD changer are both placed in column 2 across both rows, so when both are visible
    /// the CD changer, added later, is drawn over the queue icon.
    /// </summary>
    private PlayerQueueAnimationView _queueAnimation = new();
    private FontImageView _cdChanger = new();
    private PlayerFavouriteAnimationView _favouriteAnimation = new();

    private H3Label _titleLabel = new();
    private B22Label _subTitleLabel = new();

    /// <summary>
    /// Runs on a CD changer tap, after haptic feedback; nothing runs while it is null.
    /// </summary>
    public ICommand CDChangerCommand { get; set; }

    public PlayerMetaTextView()
    {
        _titleSlider = new LabelSlider(_titleLabel);
        _subTitleSlider = new LabelSlider(_subTitleLabel);

        SetupContainer();

        SetupQueue();
        SetupCDChanger();
        SetupFavourite();

        SetupTitle();
        SetupSubtitle();
    }

    /// <summary>
    /// Fire-and-forget: each fade takes 150 ms, and the two sliders fade together. A null model
    /// clears both texts. When the artist is null or empty, only the title fades back in and the
    /// subtitle stays at opacity 0.
    /// </summary>
    public async void UpdateTextsAsync(PlayerTrackMetadata viewModel)
    {
        await Task.WhenAll(_subTitleSlider.FadeTo(0, 150), _titleSlider.FadeTo(0, 150));

        _titleSlider.SetText(viewModel?.TrackName);
        _subTitleSlider.SetText(viewModel?.ArtistName);

        // Positioning runs after the new texts are set, because SetTitlePosition reads the
        // subtitle label's text to pick the title's row span.
        if (string.IsNullOrEmpty(viewModel?.ArtistName))
        {
            SetTitlePosition();
            await _titleSlider.FadeTo(1, 150);
        }
        else
        {
            SetTitlePosition();
            await Task.WhenAll(_subTitleSlider.FadeTo(1, 150), _titleSlider.FadeTo(1, 150));
        }
    }

    private static void OnTrackViewModelChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerMetaTextView item)
        {
            return;
        }
        
        // A value that is not PlayerTrackMetadata is passed on as null, which clears both texts.
        item.UpdateTextsAsync(newValue as PlayerTrackMetadata);
    }

    private static void OnQueueVisibleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The same guard appears in the four bool callbacks: it returns on non-bool values or an
        // unchanged value, so work happens only on a real flip.
        if (bindable is not PlayerMetaTextView item 
            || oldValue is not bool oldValueBool 
            || newValue is not bool newValueBool 
            || newValueBool == oldValueBool)
        {
            return;
        }

        item.ToggleQueue();
    }

    private static void OnIsFavouriteChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerMetaTextView item
            || oldValue is not bool oldValueBool 
            || newValue is not bool newValueBool 
            || newValueBool == oldValueBool)
        {
            return;
        }

        item.ToggleFavourite();
    }

    private static void OnSourceHaveQueueChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerMetaTextView item
            || oldValue is not bool oldValueBool 
            || newValue is not bool newValueBool 
            || newValueBool == oldValueBool)
        {
            return;
        }

        item.SetQueueVisibility();
    }

    private static void OnProductHasCDChangerChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerMetaTextView item
            || oldValue is not bool oldValueBool 
            || newValue is not bool newValueBool 
            || newValueBool == oldValueBool)
        {
            return;
        }

        item.SetCDChangerVisibility();
    }

    private static void OnSourceHaveFavouriteChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not PlayerMetaTextView item
            || oldValue is not bool oldValueBool 
            || newValue is not bool newValueBool 
            || newValueBool == oldValueBool)
        {
            return;
        }

        item.SetFavoriteVisibility();
    }

    /// <summary>
    /// Reads the stored property rather than the callback's new value; both agree because a
    /// bindable property's change callback runs after the value is stored.
    /// </summary>
    private void ToggleQueue()
    {
        if (QueueVisible)
        {
            _queueAnimation.SetActive();
        }
        else
        {
            _queueAnimation.SetInactive();
        }
    }

    private void ToggleFavourite()
    {
        if (IsFavourite)
        {
            _favouriteAnimation.SetActive();
        }
        else
        {
            _favouriteAnimation.SetInactive();
        }
    }

    /// <summary>
    /// Only flips the bound property; the animation follows through OnQueueVisibleChanged, and the
    /// TwoWay binding pushes the new state back to the source.
    /// </summary>
    private void OnQueueClicked()
    {
        QueueVisible = !QueueVisible;
    }

    private void OnCDChangerClicked()
    {
        HapticFeedback.Perform(HapticFeedbackType.Click);
        CDChangerCommand?.TryExecute();
    }

    /// <summary>
    /// Works the same way as OnQueueClicked, with the animation switched by OnIsFavouriteChanged.
    /// </summary>
    private void OnFavouriteClicked()
    {
        IsFavourite = !IsFavourite;
    }

    /// <summary>
    /// Each visibility setter also re-lays out the texts, because the text columns depend on which
    /// icons are shown.
    /// </summary>
    private void SetQueueVisibility()
    {
        _queueAnimation.IsVisible = SourceHaveQueue;
        SetTextViews();
    }

    private void SetCDChangerVisibility()
    {
        _cdChanger.IsVisible = ProductHasCDChanger;
        SetTextViews();
    }

    private void SetFavoriteVisibility()
    {
        _favouriteAnimation.IsVisible = SourceHaveFavourite;
        SetTextViews();
    }

    /// <summary>
    /// The subtitle goes in row 1, taking only the middle column while any of the three icons is
    /// shown and all three columns otherwise. Removing and re-adding the slider is how its cell and
    /// span change.
    /// </summary>
    private void SetTextViews()
    {
        SetTitlePosition();

        bool sourceHaveAnyIcons = SourceHaveFavourite || SourceHaveQueue || ProductHasCDChanger;

        Remove(_subTitleSlider);
        this.AddWithSpan(_subTitleSlider, 1, sourceHaveAnyIcons ? 1 : 0, 1, sourceHaveAnyIcons ? 1 : 3);
    }

    /// <summary>
    /// Unlike SetTextViews, only favourite and queue count here, so with just the CD changer
    /// showing, the title spans all three columns while the subtitle keeps the middle one. The
    /// title spans both rows when the subtitle label is empty; for example, a track with no artist
    /// gives row span 2.
    /// </summary>
    private void SetTitlePosition()
    {
        bool sourceHaveAnyIcons = SourceHaveFavourite || SourceHaveQueue;

        Remove(_titleSlider);
        this.AddWithSpan(_titleSlider, 0, sourceHaveAnyIcons ? 1 : 0,
                string.IsNullOrEmpty(_subTitleLabel.Text) ? 2 : 1, sourceHaveAnyIcons ? 1 : 3);
    }

    private void SetupContainer()
    {
        HeightRequest = Size.HeightTextView;
        Padding = Borders.ControlsMargin;

        RowSpacing = 0;
        ColumnSpacing = 0;

        VerticalOptions = LayoutOptions.Start;

        // Two fixed icon-width columns frame a star column for text; the column indexes 0, 1 and 2
        // used by the setup methods refer to these.
        ColumnDefinitions = [
            new ColumnDefinition {
                Width = Size.BaseIconWidthHeight
            },
            new ColumnDefinition {
                Width = GridLength.Star
            },
            new ColumnDefinition {
                Width = Size.BaseIconWidthHeight
            }
        ];

        // Row 0 holds the title and row 1 the subtitle; the icons span both rows.
        RowDefinitions = [
            new RowDefinition {
                Height = GridLength.Auto
            },
            new RowDefinition {
                Height = GridLength.Auto
            }
        ];
    }

    private void SetupQueue()
    {
        _queueAnimation.ClickCommand = new RelayCommand(OnQueueClicked);
        _queueAnimation.VerticalOptions = LayoutOptions.Center;
        this.AddWithSpan(_queueAnimation, 0, 2, 2, 1);
    }
    
    private void SetupCDChanger()
    {
        _cdChanger.FontImage = FontImageEnum.CdQueue;
        _cdChanger.TextColor = RalvinexColors.RalvinexWhite;
        _cdChanger.ClickCommand = new RelayCommand(OnCDChangerClicked);
        _cdChanger.VerticalOptions = LayoutOptions.Center;
        // Hidden until ProductHasCDChanger becomes true, matching that property's false default.
        _cdChanger.IsVisible = false;
        this.AddWithSpan(_cdChanger, 0, 2, 2, 1);
    }

    private void SetupFavourite()
    {
        _favouriteAnimation.ClickCommand = new RelayCommand(OnFavouriteClicked);
        _favouriteAnimation.VerticalOptions = LayoutOptions.Center;
        // Favourite sits in column 0 across both rows.
        this.AddWithSpan(_favouriteAnimation, 0, 0, 2, 1);
    }

    private void SetupTitle()
    {
        _titleLabel.TextColor = RalvinexColors.RalvinexWhite;
        _titleLabel.HorizontalTextAlignment = TextAlignment.Center;

        // A horizontal margin of 12 on each side keeps the text off the neighbouring icons.
        _titleSlider.Margin = new Thickness(12, 0);

        // Starts in the middle column only, which fits the default state where queue and favourite
        // are shown.
        this.AddWithSpan(_titleSlider, 0, 1, 1, 1);
    }

    private void SetupSubtitle()
    {
        _subTitleLabel.TextColor = RalvinexColors.MetaGrey;
        _subTitleLabel.HorizontalTextAlignment = TextAlignment.Center;

        _subTitleSlider.Margin = new Thickness(12, 0);

        // Like the title, placed for the default state; SetTextViews moves it once icon visibility
        // changes.
        this.AddWithSpan(_subTitleSlider, 1, 1, 1, 1);
    }
}
