using System.Windows.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Views.Player.Animations;

namespace OneApp.Views.Player;

/// <summary>
/// Previous, play/pause and next in one row. The commands are read when tapped, so they can be set
/// after construction; the play/pause animation follows IsPlaying.
/// </summary>
public class PlayerActionView : Grid
{
    public static readonly BindableProperty IsPlayingProperty =
        BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(PlayerActionView), false, propertyChanged: OnIsPlayingChanged);

    private readonly PlayerPlayPauseAnimationView _playPause = new();

    public PlayerActionView()
    {
        ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star));

        var prev = CreateButton(FontImageEnum.PlayerPrev, () => PrevCommand);
        prev.HorizontalOptions = LayoutOptions.End;
        var next = CreateButton(FontImageEnum.PlayerNext, () => NextCommand);
        next.HorizontalOptions = LayoutOptions.Start;

        _playPause.HorizontalOptions = LayoutOptions.Center;
        _playPause.VerticalOptions = LayoutOptions.Center;
        _playPause.Margin = new Thickness(24, 0);
        _playPause.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Execute(PlayPauseCommand)) });
        _playPause.SetDescription(FeatureResources.Play);

        this.Add(prev, 0);
        this.Add(_playPause, 1);
        this.Add(next, 2);
    }

    public bool IsPlaying
    {
        get => (bool)GetValue(IsPlayingProperty);
        set => SetValue(IsPlayingProperty, value);
    }

    public ICommand PlayPauseCommand { get; set; }

    public ICommand NextCommand { get; set; }

    public ICommand PrevCommand { get; set; }

    private static FontImageView CreateButton(FontImageEnum image, Func<ICommand> command)
    {
        var button = new FontImageView
        {
            FontImage = image,
            FontSize = 32,
            TextColor = RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Center,
            ClickCommand = new Command(() => Execute(command())),
        };
        button.SetAccessibilityRole(AccessibilityViewType.Button);
        return button;
    }

    private static void Execute(ICommand? command)
    {
        if (command?.CanExecute(null) == true)
        {
            command.Execute(null);
        }
    }

    private static void OnIsPlayingChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var view = (PlayerActionView)bindable;
        if ((bool)newValue)
        {
            view._playPause.SetActive();
            view._playPause.SetDescription(FeatureResources.MediaPlayerNotificationPause);
        }
        else
        {
            view._playPause.SetInactive();
            view._playPause.SetDescription(FeatureResources.Play);
        }
    }
}
