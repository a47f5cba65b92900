/*
 * Builds a three-column player header: a close chevron on the left, the current source's view in
 * the middle, and a more-sources chevron and a standby button sharing the right column. The
 * constructor creates every child once, and the bindable properties then only swap or toggle them.
 * SourceType and SourceName both rebuild the middle view through SetSourceType, HasMoreSources
 * shows the chevron, and SupportsStandby fades the standby button. Taps and Android accessibility
 * actions go to three private handlers, which give haptic feedback and then try the matching
 * ICommand; any of those commands may be left unset.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Playback;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.Views.Player.SourceTypes;
using Font = Microsoft.Maui.Font;


namespace OneApp.Views.Player;

public class PlayerSourceView : Grid
{
    #region Variables

    public static readonly BindableProperty SourceTypeProperty = BindableProperty.Create(nameof(SourceType),
        typeof(SourceType), typeof(PlayerSourceView), SourceType.None, propertyChanged: OnSourceTypeChanged);

    /// <summary>
    /// Shares the SourceType callback, so a new name also rebuilds the middle view; this matters
    /// for the default case, which displays the name, and for the accessibility description, which
    /// always includes it.
    /// </summary>
    public static readonly BindableProperty SourceNameProperty = BindableProperty.Create(nameof(SourceName),
        typeof(string), typeof(PlayerSourceView), string.Empty, propertyChanged: OnSourceTypeChanged);

    public static readonly BindableProperty HasMoreSourcesProperty = BindableProperty.Create(nameof(HasMoreSources),
        typeof(bool), typeof(PlayerSourceView), false, propertyChanged: OnHasMoreSourcesChanged);

    public static readonly BindableProperty SupportsStandbyProperty = BindableProperty.Create(
        nameof(SupportsStandby),
        typeof(bool), typeof(PlayerSourceView), false, propertyChanged: OnSupportsStandbyChanged);

    /// <summary>
    /// The view currently inside _sourceViewContainer, or null between the fade-out of the old view
    /// and the creation of the next.
    /// </summary>
    private View _sourceView;
    /// <summary>
    /// Null until SetupSourceChevron runs in the constructor, which is why OnHasMoreSourcesChanged
    /// checks it first.
    /// </summary>
    private ContentView _moreSourcesContainer;
    /// <summary>
    /// Null until SetupStandby runs, the last constructor step, so OnSupportsStandbyChanged checks
    /// it before fading.
    /// </summary>
    private ContentView _standbyContainer;
    private ContentView _sourceViewContainer = new();
    /// <summary>
    /// One recognizer attached to both the source view container and the more-sources chevron, so a
    /// tap on either reaches OnSourceSelectClicked.
    /// </summary>
    private TapGestureRecognizer _sourceTap = new();

    #endregion

    #region Properties

    public SourceType SourceType
    {
        get => (SourceType)GetValue(SourceTypeProperty);
        set => SetValue(SourceTypeProperty, value);
    }

    public string SourceName
    {
        get => (string)GetValue(SourceNameProperty);
        set => SetValue(SourceNameProperty, value);
    }

    public bool HasMoreSources
    {
        get => (bool)GetValue(HasMoreSourcesProperty);
        set => SetValue(HasMoreSourcesProperty, value);
    }

    public bool SupportsStandby
    {
        get => (bool)GetValue(SupportsStandbyProperty);
        set => SetValue(SupportsStandbyProperty, value);
    }

    /// <summary>
    /// Assigned by the owner; each command may stay null, since the handlers invoke them with a
    /// null-conditional call.
    /// </summary>
    public ICommand OnCloseCommand { get; set; }

    public ICommand OpenSourceSelectCommand { get; set; }

    public ICommand StandbyCommand { get; set; }

    #endregion

    #region Constructor

    public PlayerSourceView()
    {
        // The command must be set before SetupSourceChevron and SetupSourceIconContainer attach
        // _sourceTap to their containers.
        _sourceTap.Command = new RelayCommand(OnSourceSelectClicked);

        // Columns are defined first because the later steps place children in columns 0, 1 and 2;
        // SetSourceType then runs with the default SourceType None, so a new header first shows
        // the no-source text.
        SetupContainer();
        SetupCloseChevron();
        SetupSourceChevron();
        SetupSourceIconContainer();
        SetSourceType();
        SetupStandby();
    }

    #endregion

    #region Bindable Properties

    private static void OnSourceTypeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerSourceView playerSourceView)
            playerSourceView.SetSourceType();
    }

    private static void OnHasMoreSourcesChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The chevron is hidden with IsVisible, so it leaves the layout entirely, unlike the
        // standby button, which is only faded.
        if (bindable is PlayerSourceView playerSourceView && newValue is bool hasMoreSources)
        {
            if (playerSourceView._moreSourcesContainer != null)
                playerSourceView._moreSourcesContainer.IsVisible = hasMoreSources;
        }
    }

    /// <summary>
    /// The standby button keeps its place in the layout at opacity 0, so OnStandbyClicked checks
    /// SupportsStandby itself before acting.
    /// </summary>
    private static async void OnSupportsStandbyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerSourceView playerSourceView && newValue is bool supportsStandby)
        {
            if (playerSourceView._standbyContainer != null)
            {
                if (supportsStandby)
                    await playerSourceView._standbyContainer.FadeTo(1, 250);
                else
                    await playerSourceView._standbyContainer.FadeTo(0, 250);
            }
        }
    }

    #endregion

    #region Setup

    /// <summary>
    /// Cross-fades the middle view: the old view fades to 0 over 250 ms and is removed, a new one
    /// is picked from SourceType, then it starts at opacity 0 and fades to 1 over 250 ms. The
    /// property callbacks don't await it, so the swap finishes after the setter returns.
    /// </summary>
    private async void SetSourceType()
    {
        // Start fading out the current source view.
        if (_sourceView != null)
        {
            await _sourceView.FadeTo(0, 250);

            // Once the current source view is fully invisible, remove it.
            _sourceViewContainer.Content = null;
            _sourceView = null;
        }

        // Set a new source view depending on the source type.
        switch (SourceType)
        {
            // Apps or Control4
            case SourceType.App:
            case SourceType.ControlFour:
            case SourceType.Hdmi:
            case SourceType.Play:
                _sourceView = new SourceFontImageView(FontImageEnum.Hdmi);
                break;
            case SourceType.Deezer:
            case SourceType.Tidal:
                _sourceView = new SourceDeezerView();
                break;
            case SourceType.JalnoRo:
                _sourceView = new SourceDefaultView(FeatureResources.GeneralTV);
                break;
            case SourceType.Bluetooth:
                _sourceView = new SourceIconWithTextBaseView(FontImageEnum.Appstore, "Bluetooth");
                break;
            case SourceType.Ipod:
                _sourceView = new SourceFontImageView(FontImageEnum.Ipod);
                break;
            case SourceType.Apple:
                _sourceView = new SourceFontImageView(FontImageEnum.Chromecast);
                break;
            case SourceType.Spotify:
                _sourceView = new SourceFontImageView(FontImageEnum.Chromecast);
                break;
            case SourceType.LineIn:
                _sourceView = new SourceIconWithTextBaseView(FontImageEnum.Aux, "Line-In");
                break;
            case SourceType.Optical:
                _sourceView = new SourceIconWithTextBaseView(FontImageEnum.Optical, "Optical");
                break;
            case SourceType.UsbC:
                _sourceView = new SourceIconWithTextBaseView(FontImageEnum.UsbC, "USB-C");
                break;
            case SourceType.Airplay:
                _sourceView = new SourceDefaultView("AirPlay");
                break;
            case SourceType.None:
                _sourceView = new SourceDefaultView(FeatureResources.GeneralNoSource);
                break;
            case SourceType.GoogleCast:
                _sourceView = new SourceIconWithTextBaseView(FontImageEnum.GoogleCast, "Google Cast");
                break;
            case SourceType.Playlise:
                _sourceView = new SourceDefaultView("CD");
                break;
            case SourceType.AirChargingWireless:
                _sourceView = new SourceDefaultView("Wireless Power Link");
                break;
            case SourceType.AirCharging:
                _sourceView = new SourceDefaultView("Power Link");
                break;
            default:
                _sourceView = new SourceDefaultView(SourceName);
                break;
        }

        // Start fading in the new source.
        if (_sourceView != null)
        {
            _sourceView.Opacity = 0;
            // Start pins the new view to the top of the container, whose VerticalOptions is Fill,
            // instead of letting it stretch.
            _sourceView.VerticalOptions = LayoutOptions.Start;
            _sourceViewContainer.Content = _sourceView;
            // The description is built from SourceName even when the view shows a fixed label, and
            // the container is announced as a button because it carries the source tap.
            AccessibilityHelper.SetDescription(_sourceViewContainer, Unfinished.Accessibility.Text($"Source: {SourceName}"));
            AccessibilityHelper.SetAccessibilityRole(_sourceViewContainer, AccessibilityViewType.Button);
            await _sourceView.FadeTo(1, 250);
        }
    }

    private void SetupContainer()
    {
        ColumnSpacing = 0;

        // Star, Auto, Star sizes the middle column to the source view and splits the remaining
        // width equally between the side columns, keeping the source centred.
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = GridLength.Star }
        };
    }

    /// <summary>
    /// Puts the power button in column 2, aligned to End so it sits at the opposite edge of the
    /// cell shared with the Start-aligned more-sources chevron; it starts at opacity 0 until
    /// SupportsStandby becomes true.
    /// </summary>
    private void SetupStandby()
    {
        // The icon is input-transparent so a tap anywhere in the padded container, not only on the
        // glyph, reaches the container's recognizer.
        var standbyImage = new FontImageView
        {
            FontImage = FontImageEnum.PowerOff,
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 24,
            InputTransparent = true
        };

        var standbyTap = new TapGestureRecognizer
        {
            Command = new RelayCommand(OnStandbyClicked)
        };

        _standbyContainer = new ContentView
        {
            Padding = new Thickness(16, 0, 16, 5),
            Margin = new Thickness(32, 0, 0, 0),
            Content = standbyImage,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Fill,
            IsClippedToBounds = false,
            Opacity = 0
        };

        _standbyContainer.GestureRecognizers.Add(standbyTap);

        // Gives Android accessibility services the same action as the tap, so screen-reader users
        // can trigger standby too.
        AccessibilityHelper.SetAndroidAction(_standbyContainer, OnStandbyClicked);

        this.Add(_standbyContainer, 2, 0);
    }

    /// <summary>
    /// Sets up the close chevron that is at the left of the container
    /// </summary>
    private void SetupCloseChevron()
    {
        var closeChevron = new FontImageView
        {
            FontImage = FontImageEnum.Chevron,
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 24,
            InputTransparent = true
        };

        var closeChevronTap = new TapGestureRecognizer
        {
            Command = new RelayCommand(OnCloseClicked)
        };

        // Fill makes the whole left cell, minus the 32-unit right margin, a tap target for
        // closing.
        var closeChevronContainer = new ContentView
        {
            Padding = new Thickness(16, 0, 16, 5),
            Margin = new Thickness(0, 0, 32, 0),
            Content = closeChevron,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            IsClippedToBounds = false
        };

        closeChevronContainer.GestureRecognizers.Add(closeChevronTap);

        AccessibilityHelper.SetAndroidAction(closeChevronContainer, OnCloseClicked);
        
        this.Add(closeChevronContainer, 0, 0);
    }

    /// <summary>
    /// Sets up the source chevron that is at the right of the source icon container
    /// </summary>
    private void SetupSourceChevron()
    {
        var sourceChevron = new FontImageView
        {
            FontImage = FontImageEnum.Right,
            TextColor = RalvinexColors.MetaGrey,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 16,
            InputTransparent = true
        };

        // Hidden until HasMoreSources becomes true; the 15-unit right padding widens the tap area
        // beyond the 16-point glyph.
        _moreSourcesContainer = new ContentView
        {
            Padding = new Thickness(0, 0, 15, 5),
            Margin = new Thickness(0, 0, 32, 0),
            Content = sourceChevron,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Fill,
            IsVisible = false
        };

        _moreSourcesContainer.GestureRecognizers.Add(_sourceTap);

        this.Add(_moreSourcesContainer, 2, 0);
    }

    private void SetupSourceIconContainer()
    {
        _sourceViewContainer.Padding = new Thickness(15, 0);
        _sourceViewContainer.VerticalOptions = LayoutOptions.Fill;
        _sourceViewContainer.HorizontalOptions = LayoutOptions.Start;
        // This is the same recognizer the chevron uses, so tapping the source itself also opens
        // source selection.
        _sourceViewContainer.GestureRecognizers.Add(_sourceTap);
        AccessibilityHelper.SetAndroidAction(_sourceViewContainer, OnSourceSelectClicked);

        this.Add(_sourceViewContainer, 1, 0);
    }

    #endregion

    #region Commands

    private void OnCloseClicked()
    {
        HapticFeedback.Perform(HapticFeedbackType.Click);
        OnCloseCommand?.TryExecute();
    }

    private void OnSourceSelectClicked()
    {
        // With one source, tapping the source or the chevron does nothing, not even haptic
        // feedback.
        if (HasMoreSources)
        {
            HapticFeedback.Perform(HapticFeedbackType.Click);
            OpenSourceSelectCommand?.TryExecute();
        }
    }

    private void OnStandbyClicked()
    {
        // Guards against taps on the standby container while it is faded out but still in the
        // layout.
        if (!SupportsStandby)
            return;

        HapticFeedback.Perform(HapticFeedbackType.Click);
        StandbyCommand?.TryExecute();
    }

    #endregion
}
