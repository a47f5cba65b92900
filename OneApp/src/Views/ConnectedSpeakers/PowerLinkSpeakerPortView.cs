/*
 * Draws a two-slot speaker picker on a fixed-size grid: a primary speaker tile on top and a
 * daisy-chained tile below, joined by a thin vertical line. The constructor builds the tiles, the
 * add circle and the remove icon, and hides everything except the primary tile. Load and Unload
 * attach and detach the handlers for four view-model events, so nothing reacts until Load runs.
 * Speaker-changed events swap tile content and cross-fade the add circle, second tile and remove
 * icon. State-changed events create checkboxes, a typing animation and a done mark on first need
 * and fade them over the tiles, while taps go back to the view model's commands.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Core.Models.Animation;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Custom;
using OneApp.Styles;
using OneApp.ViewModels.ConnectedSpeakers;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Views.ConnectedSpeakers;

public class PowerLinkSpeakerPortView : Grid
{
    /// <summary>
    /// Also set as BindingContext, which the lazily added checkboxes inherit for their two-way
    /// bindings.
    /// </summary>
    private readonly PowerLinkConnectionControlViewModel _viewModel;

    private readonly BoxView _blackLine = new();
    /// <summary>
    /// One instance serves two places: it is the primary tile's content until
    /// OnPrimarySpeakerChanged replaces that content, and afterwards it is placed in
    /// _addDaisyChainedSpeakerView.
    /// </summary>
    private readonly FontImageView _addSpeakerIcon = new();
    private readonly Border _primarySpeakerContainer = new();
    /// <summary>
    /// Not readonly because each speaker change replaces it; the Done and Loading fades dim
    /// whichever image the field holds at that moment.
    /// </summary>
    private CustomImage _primarySpeakerImage = new();
    /// <summary>
    /// The nullable overlays below start null and are created on first need, then kept and only
    /// faded in and out.
    /// </summary>
    private CheckBox? _primaryCheckbox;
    private CustomImage? _primaryDoneImage;
    private AppAnimationView? _primaryPlayingAnimation;

    private readonly Border _addDaisyChainedSpeakerView = new();
    private readonly Border _daisyChainedSpeakerContainer = new();
    private CheckBox? _daisyChainedCheckbox;
    private CustomImage _daisyChaninedSpeakerImage = new();
    private readonly ContentView _removeIcon = new()
    {
        Content = new FontImageView
        {
            FontImage = Core.Models.FontImage.FontImageEnum.IconClose,
            TextColor = RalvinexColors.RalvinexBlack
        }
    };
    private CustomImage? _daisyChainDoneImage;
    private AppAnimationView? _daisyChainPlayingAnimation;

    public PowerLinkSpeakerPortView(PowerLinkConnectionControlViewModel viewModel)
    {
        _viewModel = viewModel;

        BindingContext = viewModel;
        RowSpacing = 0;
        ColumnSpacing = 0;
        // The side columns and top row are 8 units, so each 72-unit tile has an 8-unit margin into
        // which the corner checkbox and remove icon can overhang.
        ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = 8 },
                new ColumnDefinition { Width = 72 },
                new ColumnDefinition { Width = 8 }
            };
        RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = 8 },
                new RowDefinition { Height = 72 },
                new RowDefinition { Height = 24 },
                new RowDefinition { Height = 8 },
                new RowDefinition { Height = 72 }
            };

        // Order matters for stacking: the line is added first so the opaque tiles added after it
        // are drawn over its ends.
        SetupBlackLine();
        SetupAddIcon();
        SetupFirstSpeakerContainer();
        SetupAddSecondSpeakerView();
        SetupDaisyChainedSpeakerContainer();
    }

    public void Load()
    {
        // Subscribing twice without Unload would run every handler twice per event, so calls must
        // stay paired.
        _viewModel.OnPrimarySpeakerChanged += OnPrimarySpeakerChanged;
        _viewModel.OnDaisyChainedSpeakerChanged += OnDaisyChainedSpeakerChanged;
        _viewModel.OnPrimaryStateChanged += OnPrimaryStateChanged;
        _viewModel.OnDaisyChainedStateChanged += OnDaisyChainedStateChanged;
    }

    public void Unload()
    {
        _viewModel.OnPrimarySpeakerChanged -= OnPrimarySpeakerChanged;
        _viewModel.OnDaisyChainedSpeakerChanged -= OnDaisyChainedSpeakerChanged;
        _viewModel.OnPrimaryStateChanged -= OnPrimaryStateChanged;
        _viewModel.OnDaisyChainedStateChanged -= OnDaisyChainedStateChanged;
    }

    private async void OnPrimaryStateChanged(object sender, EventArgs e)
    {
        // States not listed here, such as Disabled, leave the primary tile unchanged.
        switch (_viewModel.PrimarySpeakerState)
        {
            case SpeakerState.Idle:
                await SetPrimaryCheckBoxVisibleAsync(false);
                break;
            case SpeakerState.SoundTesting:
                await SetPrimaryCheckBoxVisibleAsync();
                break;
            case SpeakerState.Loading:
                await SetPrimaryPlayingAnimationAsync();
                break;
            case SpeakerState.Done:
                await SetPrimaryDoneAsync();
                break;
        }
    }

    private async void OnDaisyChainedStateChanged(object sender, EventArgs e)
    {
        switch (_viewModel.DaisyChainedSpeakerState)
        {
            case SpeakerState.Disabled:
                // Only the tile fades; the add circle, line and remove icon keep their current
                // opacity.
                await _daisyChainedSpeakerContainer.FadeTo(0);
                break;
            case SpeakerState.Idle:
                await SetDaisyChainedCheckBoxVisibleAsync(false);
                break;
            case SpeakerState.SoundTesting:
                // Sound testing without a second speaker hides the line, second tile and add
                // circle, leaving the primary tile alone.
                if (_viewModel.DaisyChainedSpeaker == null)
                {
                    await RemoveAllDaisyChainViewsAsync();
                    break;
                }

                await SetDaisyChainedCheckBoxVisibleAsync();
                break;
            case SpeakerState.Loading:
                // Without a second speaker there is no tile to overlay, so Loading and Done are
                // ignored for it.
                if (_viewModel.DaisyChainedSpeaker != null)
                    await SetDaisyChainPlayingAnimationAsync();
                break;
            case SpeakerState.Done:
                if (_viewModel.DaisyChainedSpeaker != null)
                    await SetDaisyChainedDoneAsync();
                break;
        }
    }

    private void OnDaisyChainedSpeakerChanged(object sender, EventArgs e)
    {
        if (_viewModel.DaisyChainedSpeaker != null)
        {
            // Create new CustomImage to refresh the bindings.
            _daisyChaninedSpeakerImage = new CustomImage
            {
                ExternalSpeakerAsString = _viewModel.DaisyChainedSpeaker?.ProductType,
                Margin = 4
            };
            _daisyChainedSpeakerContainer.Content = _daisyChaninedSpeakerImage;

            // SetDaisyChainedSpeakerChoosen assigns the same image as content again, so the new
            // image is shown either way.
            SetDaisyChainedSpeakerChoosen();
        }
        else
            SetPrimarySpeakerChoosen();
    }

    private void OnPrimarySpeakerChanged(object sender, EventArgs e)
    {
        // Create new CustomImage to refresh the bindings.
        _primarySpeakerImage = new CustomImage
        {
            ExternalSpeakerAsString = _viewModel.PrimarySpeaker?.ProductType,
            Margin = 4
        };
        _primarySpeakerContainer.Content = _primarySpeakerImage;

        // Choosing a primary is what first reveals the line and the add circle for a second
        // speaker.
        SetPrimarySpeakerChoosen();
    }

    private void SetupBlackLine()
    {
        _blackLine.HorizontalOptions = LayoutOptions.Center;
        _blackLine.WidthRequest = 2;
        // The line spans rows 1 to 4, 72 + 24 + 8 + 72 = 176 units; minus 30 at each end it is 116
        // long, and with the tiles drawn over it only the 32-unit gap between them shows.
        _blackLine.Margin = new Thickness(0, 30);
        _blackLine.BackgroundColor = RalvinexColors.RalvinexBlack;
        _blackLine.Opacity = 0;

        this.AddWithSpan(_blackLine, row: 1, column: 1, rowSpan: 4, columnSpan: 1);
    }

    private void SetupAddIcon()
    {
        _addSpeakerIcon.FontImage = Core.Models.FontImage.FontImageEnum.IconAdd;
        _addSpeakerIcon.TextColor = RalvinexColors.RalvinexBlack;
        _addSpeakerIcon.VerticalOptions = LayoutOptions.Center;
        _addSpeakerIcon.HorizontalOptions = LayoutOptions.Center;
        // Lets taps pass through to the gesture recognizer of whichever container holds the icon.
        _addSpeakerIcon.InputTransparent = true;
    }

    private void SetupFirstSpeakerContainer()
    {
        _primarySpeakerContainer.StrokeThickness = 0;
        _primarySpeakerContainer.StrokeShape = new RoundRectangle { CornerRadius = 4 };
        _primarySpeakerContainer.BackgroundColor = RalvinexColors.ActionGrey;
        _primarySpeakerContainer.Padding = new Thickness(0);

        TapGestureRecognizer tapGestureRecognizer = new()
        {
            Command = new RelayCommand(PrimaryIconClicked)
        };
        _primarySpeakerContainer.GestureRecognizers.Add(tapGestureRecognizer);

        _primarySpeakerContainer.Content = _addSpeakerIcon;

        // The Grid.Add extension takes exclusive end indices, so this places the tile in column 1,
        // row 1 with a span of one.
        this.Add(_primarySpeakerContainer, left: 1, right: 2, top: 1, bottom: 2);
    }

    private void SetupAddSecondSpeakerView()
    {
        // In a 72-unit cell these margins leave 72 - 12 - 12 = 48 wide and 72 - 24 = 48 tall, and
        // the 24 corner radius makes that square a circle in the top part of the cell.
        _addDaisyChainedSpeakerView.Margin = new Thickness(12, 0, 12, 24);
        _addDaisyChainedSpeakerView.StrokeThickness = 0;
        _addDaisyChainedSpeakerView.StrokeShape = new RoundRectangle { CornerRadius = 24 };
        _addDaisyChainedSpeakerView.BackgroundColor = RalvinexColors.ActionGrey;
        _addDaisyChainedSpeakerView.Padding = new Thickness(0);
        _addDaisyChainedSpeakerView.Opacity = 0;

        TapGestureRecognizer tapGestureRecognizer = new()
        {
            Command = new RelayCommand(DaisyChainedIconClicked)
        };
        // Tapping the add circle and tapping the filled second tile both run the same view-model
        // command.
        _addDaisyChainedSpeakerView.GestureRecognizers.Add(tapGestureRecognizer);

        this.Add(_addDaisyChainedSpeakerView, left: 1, right: 2, top: 4, bottom: 5);
    }

    private void SetupDaisyChainedSpeakerContainer()
    {
        _daisyChainedSpeakerContainer.StrokeThickness = 0;
        _daisyChainedSpeakerContainer.StrokeShape = new RoundRectangle { CornerRadius = 4 };
        _daisyChainedSpeakerContainer.BackgroundColor = RalvinexColors.ActionGrey;
        _daisyChainedSpeakerContainer.Padding = new Thickness(0);
        _daisyChainedSpeakerContainer.Opacity = 0;

        TapGestureRecognizer tapGestureRecognizer = new()
        {
            Command = new RelayCommand(DaisyChainedIconClicked)
        };
        _daisyChainedSpeakerContainer.GestureRecognizers.Add(tapGestureRecognizer);

        _removeIcon.VerticalOptions = LayoutOptions.Start;
        _removeIcon.HorizontalOptions = LayoutOptions.End;
        // Hidden until a second speaker is chosen; a hidden icon stays in the grid and can still
        // receive taps.
        _removeIcon.Opacity = 0;

        TapGestureRecognizer tapGestureRecognizerForRemove = new()
        {
            Command = new RelayCommand(RemoveDaisyChainedSpeakerChoosen)
        };
        _removeIcon.GestureRecognizers.Add(tapGestureRecognizerForRemove);

        this.Add(_daisyChainedSpeakerContainer, left: 1, right: 2, top: 4, bottom: 5);
        // Spanning columns 1 to 2 and rows 3 to 4 with Start/End alignment puts the icon at the
        // top-right corner of the second tile, overlapping its edge.
        this.Add(_removeIcon, left: 1, right: 3, top: 3, bottom: 5);
    }

    private void PrimaryIconClicked()
    {
        _viewModel.OnPrimarySpeakerPressedCommand.TryExecute();
    }

    private void DaisyChainedIconClicked()
    {
        _viewModel.OnDaisyChainedSpeakerPressedCommand.TryExecute();
    }

    private async void RemoveDaisyChainedSpeakerChoosen()
    {
        // Clears the selection on the view model directly, not through a command, before the
        // visuals change.
        _viewModel.DaisyChainedSpeaker = null;

        // The add circle fades in while the second tile and the remove icon fade out, all running
        // together.
        Task addSpeakerTask = _addDaisyChainedSpeakerView.FadeTo(1);
        Task removeIconTask = _daisyChainedSpeakerContainer.FadeTo(0);
        Task daisyChaninedSpeakerImageTask = _removeIcon.FadeTo(0);

        // The content swap happens synchronously while the fades are already running, so the icon
        // appears as the circle brightens.
        _addDaisyChainedSpeakerView.Content = _addSpeakerIcon;

        await Task.WhenAll(addSpeakerTask, removeIconTask, daisyChaninedSpeakerImageTask);
    }

    private async void SetPrimarySpeakerChoosen()
    {
        Task addBlackLine = _blackLine.FadeTo(1);
        Task addSpeakerTask = _addDaisyChainedSpeakerView.FadeTo(1);
        // The second tile itself is not faded here; RemoveDaisyChainedSpeakerChoosen and the
        // Disabled state hide it.
        Task removeIconTask = _removeIcon.FadeTo(0);

        _addDaisyChainedSpeakerView.Content = _addSpeakerIcon;

        await Task.WhenAll(addBlackLine, addSpeakerTask, removeIconTask);
    }

    private async void SetDaisyChainedSpeakerChoosen()
    {
        Task addSpeakerTask = _addDaisyChainedSpeakerView.FadeTo(0);
        Task addDaisyChainedSpeakerTask = _daisyChainedSpeakerContainer.FadeTo(1);
        Task daisyChainedSpeakerImageTask = _removeIcon.FadeTo(1);

        _daisyChainedSpeakerContainer.Content = _daisyChaninedSpeakerImage;

        await Task.WhenAll(addSpeakerTask, addDaisyChainedSpeakerTask, daisyChainedSpeakerImageTask);
    }

    private async Task RemoveAllDaisyChainViewsAsync()
    {
        Task addBlackLine = _blackLine.FadeTo(0);
        Task addSpeakerTask = _daisyChainedSpeakerContainer.FadeTo(0);
        Task daisyChaninedSpeakerImageTask = _addDaisyChainedSpeakerView.FadeTo(0);

        await Task.WhenAll(addBlackLine, addSpeakerTask, daisyChaninedSpeakerImageTask);
    }

    private async Task SetPrimaryCheckBoxVisibleAsync(bool isVisible = true)
    {
        // Hiding before a checkbox exists does nothing; the checkbox is created only the first
        // time it must be shown.
        if (_primaryCheckbox == null && isVisible)
        {
            _primaryCheckbox = new CheckBox
            {
                Opacity = 0,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Color = RalvinexColors.RalvinexBlack
            };
            _primaryCheckbox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(PowerLinkConnectionControlViewModel.IsPrimarySelected), BindingMode.TwoWay));
            // Columns 1 to 2 and rows 0 to 1 with Start/End alignment pin it to the tile's
            // top-right corner, overhanging into the 8-unit margins.
            this.Add(_primaryCheckbox, left: 1, right: 3, top: 0, bottom: 2);
        }

        // When returning to sound testing after Done, the done mark is faded out before the
        // checkbox fades in, so the two do not overlap; the typing animation is not touched.
        if (_primaryDoneImage != null && isVisible)
            await _primaryDoneImage.FadeTo(0);


        if (_primaryCheckbox != null)
            await _primaryCheckbox.FadeTo(isVisible ? 1 : 0);
    }

    private async Task SetDaisyChainedCheckBoxVisibleAsync(bool isVisible = true)
    {
        if (_daisyChainedCheckbox == null && isVisible)
        {
            _daisyChainedCheckbox = new CheckBox
            {
                Opacity = 0,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Background = RalvinexColors.ActionGrey
            };
            _daisyChainedCheckbox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(PowerLinkConnectionControlViewModel.IsDaisyChainedSelected), BindingMode.TwoWay));
            this.Add(_daisyChainedCheckbox, left: 1, right: 3, top: 3, bottom: 5);
        }

        // Unlike the primary variant, the checkbox fades first and the done mark fades out
        // afterwards.
        if (_daisyChainedCheckbox != null)
            await _daisyChainedCheckbox.FadeTo(isVisible ? 1 : 0);

        if (_daisyChainDoneImage != null && isVisible)
            await _daisyChainDoneImage.FadeTo(0);

        if (isVisible)
            BackgroundTask.RunNonBlocking(_removeIcon.FadeTo(0, 250), true);
    }

    private async Task SetPrimaryDoneAsync()
    {
        // All fades are collected and awaited together so they run at the same time.
        var animations = new List<Task>();

        if (_primaryCheckbox != null)
            animations.Add(_primaryCheckbox.FadeTo(0));

        if (_primaryPlayingAnimation != null)
            animations.Add(_primaryPlayingAnimation.FadeTo(0));

        if (_primaryDoneImage == null)
        {
            _primaryDoneImage = new CustomImage
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = 24,
                LocalImage = Core.Models.Images.ImageType.Done,
                Opacity = 0
            };

            // Added after the tiles, so it draws above the primary tile; with a 24-unit margin in
            // a 72-unit cell the space left for it is 24 units.
            this.Add(_primaryDoneImage, column: 1, row: 1);
        }

        // The speaker picture is dimmed to 0.2 rather than hidden so it stays faintly visible
        // under the mark.
        animations.Add(_primarySpeakerImage.FadeTo(0.2));
        animations.Add(_primaryDoneImage.FadeTo(1));

        await Task.WhenAll(animations);
    }

    private async Task SetDaisyChainedDoneAsync()
    {
        var animations = new List<Task>();

        if (_daisyChainedCheckbox != null)
            animations.Add(_daisyChainedCheckbox.FadeTo(0));

        if (_daisyChainPlayingAnimation != null)
            animations.Add(_daisyChainPlayingAnimation.FadeTo(0));

        if (_daisyChainDoneImage == null)
        {
            _daisyChainDoneImage = new CustomImage
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = 24,
                LocalImage = Core.Models.Images.ImageType.Done,
                Opacity = 0
            };

            // Row 4 is the second tile's row, mirroring the primary placement in row 1.
            this.Add(_daisyChainDoneImage, column: 1, row: 4);
        }

        animations.Add(_daisyChaninedSpeakerImage.FadeTo(0.2));
        animations.Add(_daisyChainDoneImage.FadeTo(1));

        await Task.WhenAll(animations);
    }

    private async Task SetPrimaryPlayingAnimationAsync()
    {
        var animations = new List<Task>();

        if (_primaryCheckbox != null)
            animations.Add(_primaryCheckbox.FadeTo(0));

        if (_primaryPlayingAnimation == null)
        {
            // 32 units plus a 20-unit margin on each side is 72, so the animation sits centred in
            // the tile's cell.
            _primaryPlayingAnimation = new AppAnimationView
            {
                WidthRequest = 32,
                HeightRequest = 32,
                Margin = 20,
                AnimationType = LottieAnimationTypes.Typing,
                Opacity = 0
            };

            this.Add(_primaryPlayingAnimation, column: 1, row: 1);
        }

        animations.Add(_primarySpeakerImage.FadeTo(0.2));
        // The checkbox fades out but any existing done mark is not faded here.
        animations.Add(_primaryPlayingAnimation.FadeTo(1));

        await Task.WhenAll(animations);
    }

    private async Task SetDaisyChainPlayingAnimationAsync()
    {
        var animations = new List<Task>();

        if (_daisyChainedCheckbox != null)
            animations.Add(_daisyChainedCheckbox.FadeTo(0));

        if (_daisyChainPlayingAnimation == null)
        {
            _daisyChainPlayingAnimation = new AppAnimationView
            {
                WidthRequest = 32,
                HeightRequest = 32,
                Margin = 20,
                AnimationType = LottieAnimationTypes.Typing,
                Opacity = 0
            };

            // Same geometry as the primary animation, placed over the second tile.
            this.Add(_daisyChainPlayingAnimation, column: 1, row: 4);
        }

        // Dims whichever image was set by the most recent daisy-chained speaker change.
        animations.Add(_daisyChaninedSpeakerImage.FadeTo(0.2));
        animations.Add(_daisyChainPlayingAnimation.FadeTo(1));

        await Task.WhenAll(animations);
    }
}
