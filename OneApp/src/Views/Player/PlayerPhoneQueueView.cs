using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Playback;
using OneApp.Styles;
using OneApp.Views.Player.Animations;

namespace OneApp.Views.Player;

/// <summary>
/// The queue over the whole phone player: the playing track (small cover, title, artist, favourite
/// and the settings button) with a close arrow, shuffle and repeat, then the queued tracks. The
/// close arrow and the favourite write their two-way properties back.
/// </summary>
public class PlayerPhoneQueueView : PlayerQueueViewBase
{
    public static readonly BindableProperty VisibleProperty =
        BindableProperty.Create(nameof(Visible), typeof(bool), typeof(PlayerPhoneQueueView), false, BindingMode.TwoWay,
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetShown((bool)n));

    public static readonly BindableProperty QueueListProperty =
        BindableProperty.Create(nameof(QueueList), typeof(ObservableCollection<PlayerTrackMetadata>), typeof(PlayerPhoneQueueView),
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetQueue(n as ObservableCollection<PlayerTrackMetadata>));

    public static readonly BindableProperty IsShuffleProperty =
        BindableProperty.Create(nameof(IsShuffle), typeof(bool), typeof(PlayerPhoneQueueView), false, BindingMode.TwoWay,
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetShuffle((bool)n));

    public static readonly BindableProperty IsRepeatProperty =
        BindableProperty.Create(nameof(IsRepeat), typeof(bool), typeof(PlayerPhoneQueueView), false, BindingMode.TwoWay,
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetRepeat((bool)n));

    public static readonly BindableProperty CurrentIndexProperty =
        BindableProperty.Create(nameof(CurrentIndex), typeof(int), typeof(PlayerPhoneQueueView), -1,
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetCurrentIndex((int)n));

    public static readonly BindableProperty IsFavouriteProperty =
        BindableProperty.Create(nameof(IsFavourite), typeof(bool), typeof(PlayerPhoneQueueView), false, BindingMode.TwoWay,
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetFavourite((bool)n));

    public static readonly BindableProperty TrackViewModelProperty =
        BindableProperty.Create(nameof(TrackViewModel), typeof(PlayerTrackMetadata), typeof(PlayerPhoneQueueView),
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetTrack(n as PlayerTrackMetadata));

    public static readonly BindableProperty SettingsButtonViewModelProperty =
        BindableProperty.Create(nameof(SettingsButtonViewModel), typeof(IconButtonViewModel), typeof(PlayerPhoneQueueView),
            propertyChanged: (b, _, n) => ((PlayerPhoneQueueView)b).SetSettingsButton(n as IconButtonViewModel));

    private readonly PlayerPhoneSmallArtCoverView _cover = new() { HeightRequest = 48, WidthRequest = 48 };
    private readonly H3Label _title = new() { LineBreakMode = LineBreakMode.TailTruncation };
    private readonly B22Label _artist = new() { LineBreakMode = LineBreakMode.TailTruncation, TextColor = RalvinexColors.MetaGrey };
    private readonly PlayerFavouriteAnimationView _favourite = new();
    private readonly IconButton _settings = new();

    public PlayerPhoneQueueView()
    {
        IsVisible = false;
        Opacity = 0;
        BackgroundColor = RalvinexColors.White;
        Padding = new Thickness(16);

        var close = new FontImageView
        {
            FontImage = FontImageEnum.ChevronDown,
            FontSize = 24,
            HorizontalOptions = LayoutOptions.Start,
            ClickCommand = new Command(() => Visible = false),
        };
        _favourite.ClickCommand = new Command(() => IsFavourite = !IsFavourite);
        _settings.IsVisible = false;

        var header = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto)),
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto)),
            ColumnSpacing = 12,
        };
        header.AddWithSpan(_cover, 0, 0, 2, 1);
        header.Add(_title, 1, 0);
        header.Add(_artist, 1, 1);
        header.AddWithSpan(_favourite, 0, 2, 2, 1);
        header.AddWithSpan(_settings, 0, 3, 2, 1);

        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star)),
            RowSpacing = 16,
        };
        grid.Add(close, 0, 0);
        grid.Add(header, 0, 1);
        grid.Add(Toggles, 0, 2);
        grid.Add(List, 0, 3);
        Content = grid;
    }

    public bool Visible
    {
        get => (bool)GetValue(VisibleProperty);
        set => SetValue(VisibleProperty, value);
    }

    public ObservableCollection<PlayerTrackMetadata> QueueList
    {
        get => (ObservableCollection<PlayerTrackMetadata>)GetValue(QueueListProperty);
        set => SetValue(QueueListProperty, value);
    }

    public bool IsShuffle
    {
        get => (bool)GetValue(IsShuffleProperty);
        set => SetValue(IsShuffleProperty, value);
    }

    public bool IsRepeat
    {
        get => (bool)GetValue(IsRepeatProperty);
        set => SetValue(IsRepeatProperty, value);
    }

    public int CurrentIndex
    {
        get => (int)GetValue(CurrentIndexProperty);
        set => SetValue(CurrentIndexProperty, value);
    }

    public bool IsFavourite
    {
        get => (bool)GetValue(IsFavouriteProperty);
        set => SetValue(IsFavouriteProperty, value);
    }

    public PlayerTrackMetadata TrackViewModel
    {
        get => (PlayerTrackMetadata)GetValue(TrackViewModelProperty);
        set => SetValue(TrackViewModelProperty, value);
    }

    public IconButtonViewModel SettingsButtonViewModel
    {
        get => (IconButtonViewModel)GetValue(SettingsButtonViewModelProperty);
        set => SetValue(SettingsButtonViewModelProperty, value);
    }

    private void SetTrack(PlayerTrackMetadata? track)
    {
        _title.Text = track?.TrackName;
        _artist.Text = track?.ArtistName;
        _cover.UpdateArtCover(track?.SmallestImageUrl);
    }

    private void SetFavourite(bool isFavourite)
    {
        if (isFavourite)
        {
            _favourite.SetActive();
        }
        else
        {
            _favourite.SetInactive();
        }
    }

    private void SetSettingsButton(IconButtonViewModel? viewModel)
    {
        _settings.IsVisible = viewModel != null;
        if (viewModel != null)
        {
            _settings.AttachViewModel(viewModel);
        }
    }
}
