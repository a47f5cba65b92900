/*
 * Shows a white room-sensing screen made of a centred title from FeatureResources followed by
 * animated dots, a speaker line, a speaker-list line near the bottom, and a Lottie sweep laid
 * across the whole grid. The two string properties copy bound text into their labels.
 * RunAnimationCommand takes a speaker role, moves the sweep toward that role's position and plays
 * it after a delay. Only the left-speaker role starts the dot cycle, and only the None role stops
 * it.
 */
using MPowerKit.Lottie;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Strings;

namespace OneApp.Views.ListeningPosition;

public class ListeningPositionRoomSensingView : Grid
{
    /// <summary>
    /// Feeds _speakerInfoView through OnSpeakerSensingChanged; the empty default does not raise
    /// that callback, so the label stays blank until a value is set.
    /// </summary>
    public static readonly BindableProperty SpeakerSensingProperty = BindableProperty.Create(
    nameof(SpeakerSensing),
    typeof(string),
    typeof(ListeningPositionRoomSensingView),
    defaultValue: string.Empty,
    defaultBindingMode: BindingMode.OneWay,
    propertyChanged: OnSpeakerSensingChanged);

    public static readonly BindableProperty AllSpeakersProperty = BindableProperty.Create(
    nameof(AllSpeakers),
    typeof(string),
    typeof(ListeningPositionRoomSensingView),
    defaultValue: string.Empty,
    defaultBindingMode: BindingMode.OneWay,
    propertyChanged: OnAllSpeakersChanged);

    public static readonly BindableProperty SpeakerSensingRoleProperty = BindableProperty.Create(
    nameof(SpeakerSensingRole),
    typeof(SpeakerGroupMemberRole),
    typeof(ListeningPositionRoomSensingView),
    defaultValue: SpeakerGroupMemberRole.None,
    defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Milliseconds per dot step, so a full ".", "..", "...", empty cycle takes 2000 ms.
    /// </summary>
    private const int DelayForDots = 500;
    /// <summary>
    /// Replaced on each StartDotAnimation call; cancelling it ends the running dot loop.
    /// </summary>
    private CancellationTokenSource _stopDotAnimationTokenSource;
    /// <summary>
    /// The offsets last applied to the sweep, kept so the next UpdateAnimation call can start from
    /// their negation.
    /// </summary>
    private double _lastTranslateX;
    private double _lastTranslateY;
    private H2Label _sensingView = new();
    private H2Label _sensingDotsView = new();
    private B11Label _speakerInfoView = new();
    private B11Label _allSpeakersView = new();
    private AppAnimationView _sweepAnimation = new();

    public ListeningPositionRoomSensingView()
    {
        SetupView();

        // A typed command, so a binding can pass a SpeakerGroupMemberRole parameter straight into
        // UpdateAnimation.
        RunAnimationCommand = new Command<SpeakerGroupMemberRole>(UpdateAnimation);
    }

    public Command<SpeakerGroupMemberRole> RunAnimationCommand { get; }

    public string SpeakerSensing
    {
        get => (string)GetValue(SpeakerSensingProperty);
        set => SetValue(SpeakerSensingProperty, value);
    }

    public string AllSpeakers
    {
        get => (string)GetValue(AllSpeakersProperty);
        set => SetValue(AllSpeakersProperty, value);
    }

    public SpeakerGroupMemberRole SpeakerSensingRole
    {
        get => (SpeakerGroupMemberRole)GetValue(SpeakerSensingRoleProperty);
        set => SetValue(SpeakerSensingRoleProperty, value);
    }

    private static void OnSpeakerSensingChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // A null new value fails the string pattern, so clearing the binding leaves the previous
        // text in place.
        if (bindable is ListeningPositionRoomSensingView control && newValue is string speakerSenseText)
        {
            control._speakerInfoView.Text = speakerSenseText;
        }
    }

    private static void OnAllSpeakersChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is ListeningPositionRoomSensingView control && newValue is string allSpeakers)
        {
            control._allSpeakersView.Text = allSpeakers;
        }
    }

    private async void UpdateAnimation(SpeakerGroupMemberRole role)
    {
        // Skips only when both sizes are below 1, since every offset is derived from them; a view
        // with one nonzero dimension still goes on.
        if (Width < 1 && Height < 1)
        {
            return;
        }

        // These negated values remain only on the None and default paths, because every speaker
        // case below overwrites both.
        _sweepAnimation.TranslationX = _lastTranslateX * -1;
        _sweepAnimation.TranslationY = _lastTranslateY * -1;

        // Each case moves the centred sweep by up to half the view size toward that speaker's
        // spot. For example, with Width 400 and Height 800, LeftSpeaker gives X -200 and Y -400,
        // the top-left corner. The Snowbird height cases pull 100 back in, so the left one gives X
        // -100 and Y -300.
        switch (role)
        {
            case SpeakerGroupMemberRole.LeftSpeaker:
                _sweepAnimation.TranslationX = _lastTranslateX = -(Width / 2);
                _sweepAnimation.TranslationY = _lastTranslateY = -(Height / 2);
                // Only this role starts the dots; the other speaker roles leave any running cycle
                // going.
                StartDotAnimation();
                break;
            case SpeakerGroupMemberRole.RightSpeaker:
                _sweepAnimation.TranslationX = _lastTranslateX = Width / 2;
                _sweepAnimation.TranslationY = _lastTranslateY = -(Height / 2);
                break;
            case SpeakerGroupMemberRole.Surround:
                _sweepAnimation.TranslationX = _lastTranslateX = 0;
                _sweepAnimation.TranslationY = _lastTranslateY = -(Height / 2);
                break;
            case SpeakerGroupMemberRole.LeftSurroundSpeaker:
                _sweepAnimation.TranslationX = _lastTranslateX = -(Width / 2);
                _sweepAnimation.TranslationY = _lastTranslateY = 0;
                break;
            case SpeakerGroupMemberRole.RightSurroundSpeaker:
                _sweepAnimation.TranslationX = _lastTranslateX = Width / 2;
                _sweepAnimation.TranslationY = _lastTranslateY = 0;
                break;
            case SpeakerGroupMemberRole.SnowbirdLeftHeight:
                _sweepAnimation.TranslationX = _lastTranslateX = -(Width / 2) + 100;
                _sweepAnimation.TranslationY = _lastTranslateY = -(Height / 2) + 100;
                break;
            case SpeakerGroupMemberRole.SnowbirdRightHeight:
                _sweepAnimation.TranslationX = _lastTranslateX = (Width / 2) - 100;
                _sweepAnimation.TranslationY = _lastTranslateY = -(Height / 2) + 100;
                break;
            case SpeakerGroupMemberRole.StereoPair:
                _sweepAnimation.TranslationX = _lastTranslateX = 0;
                _sweepAnimation.TranslationY = _lastTranslateY = 0;
                break;
            // Hides the sweep and stops the dots. This branch returns early, so Play is not
            // queued. A later speaker role sets IsVisible back to true.
            case SpeakerGroupMemberRole.None:
                _sweepAnimation.IsVisible = false;
                StopDotAnimation();
                return;
            // Unlisted roles return without changing visibility or starting playback.
            default:
                return;
        }

        _sweepAnimation.IsVisible = true;
        // Play is posted to the main thread 1800 ms after the sweep is shown. This wait is not
        // cancelled, so a later call queues its own Play as well.
        await Task.Delay(1800);
        MainThread.BeginInvokeOnMainThread(_sweepAnimation.Play);
    }

    private async void StartDotAnimation()
    {
        // Cancels any earlier loop before starting a new one. The token is checked only at the top
        // of each pass, so a cancelled loop still finishes its current cycle of up to 2000 ms and
        // ends with an empty label.
        _stopDotAnimationTokenSource?.Cancel();
        _stopDotAnimationTokenSource = new CancellationTokenSource();
        var token = _stopDotAnimationTokenSource.Token;

        while (!token.IsCancellationRequested)
        {
            _sensingDotsView.Text = ".";
            await Task.Delay(DelayForDots);
            _sensingDotsView.Text = "..";
            await Task.Delay(DelayForDots);
            _sensingDotsView.Text = "...";
            await Task.Delay(DelayForDots);
            _sensingDotsView.Text = string.Empty;
            await Task.Delay(DelayForDots);
        }
    }

    /// <summary>
    /// Leaves the token source in place; a later StartDotAnimation cancels and replaces it.
    /// </summary>
    private void StopDotAnimation()
    {
        _stopDotAnimationTokenSource?.Cancel();
    }

    private void SetupView()
    {
        // The Star rows above and below the two Auto rows centre the text block vertically, and
        // the Star columns around the Auto column centre the title horizontally.
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Star },
        };
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = GridLength.Star },
        };

        BackgroundColor = Colors.White;

        _sensingView.Text = FeatureResources.GeneralListeningNoDots;
        _sensingView.HorizontalTextAlignment = TextAlignment.Center;
        this.AddWithSpan(_sensingView, 1, 1);

        _sensingDotsView.HorizontalTextAlignment = TextAlignment.Start;
        // Sits in the column right of the title and aligns to its start, so the growing dots
        // extend rightward without shifting the centred title.
        this.AddWithSpan(_sensingDotsView, 1, 2);

        _speakerInfoView.HorizontalTextAlignment = TextAlignment.Center;
        this.AddWithSpan(_speakerInfoView, 2, 0, 1, 3);

        // Spans all four rows and three columns and is centred, so the half-size offsets in
        // UpdateAnimation reach the grid edges; with AutoPlay off, playback is left to
        // UpdateAnimation.
        _sweepAnimation.Scale = 4;
        _sweepAnimation.VerticalOptions = LayoutOptions.Center;
        _sweepAnimation.HorizontalOptions = LayoutOptions.Center;
        _sweepAnimation.WidthRequest = 400;
        _sweepAnimation.HeightRequest = 400;
        _sweepAnimation.AnimationType = LottieAnimationTypes.ListeningPositionSweep;
        _sweepAnimation.AutoPlay = false;
        this.AddWithSpan(_sweepAnimation, 0, 0, 4, 3);

        // Aligned to the bottom of the last Star row and lifted 78 units from the bottom edge.
        _allSpeakersView.Margin = new Thickness(0, 0, 0, 78);
        _allSpeakersView.HorizontalTextAlignment = TextAlignment.Center;
        _allSpeakersView.VerticalOptions = LayoutOptions.End;
        this.AddWithSpan(_allSpeakersView, 3, 0, 1, 3);
    }
}
