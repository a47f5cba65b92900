/*
 * Shows two speaker images side by side in a grid, each with an optional L/R badge above it and an
 * optional play button below it, so the user can see and swap which speaker is left and which is
 * right. Bindable properties push products, external speaker names, image aspect, badge and swap
 * visibility, and availability state into child views through static change callbacks. The grid is
 * built once in the constructor, and image sizes are set only after a real width arrives in
 * OnSizeAllocated. Tapping the centre swap icon runs SwapCommand and then slides the two image
 * containers past each other, while _isSwapped records which side each one is on.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Layouts;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Interfaces;
using OneApp.Strings;

using Aspect = Microsoft.Maui.Aspect;

namespace OneApp.Controls.Views.StereoPair;

public class StereoPairControl : Grid
{
    /// <summary>
    /// Each of the bindable properties below forwards its new value to child views through a static
    /// callback; none of them rebuilds the grid.
    /// </summary>
    public static readonly BindableProperty FirstProductProperty =
        BindableProperty.Create(
            nameof(FirstProduct),
            typeof(IProduct),
            typeof(StereoPairControl),
            propertyChanged: OnFirstProductChanged);

    public static readonly BindableProperty FirstExternalSpeakerProperty =
        BindableProperty.Create(
            nameof(FirstExternalSpeaker),
            typeof(string),
            typeof(StereoPairControl),
            propertyChanged: OnFirstExternalSpeakerChanged);

    public static readonly BindableProperty SecondProductProperty =
        BindableProperty.Create(
            nameof(SecondProduct),
            typeof(IProduct),
            typeof(StereoPairControl),
            propertyChanged: OnSecondProductChanged);

    public static readonly BindableProperty SecondExternalSpeakerProperty =
        BindableProperty.Create(
            nameof(SecondExternalSpeaker),
            typeof(string),
            typeof(StereoPairControl),
            propertyChanged: OnSecondExternalSpeakerChanged);

    /// <summary>
    /// Defaults to true, so images start AspectFit, but the callback only runs on a change, so the
    /// images' own starting aspect holds until the value is set.
    /// </summary>
    public static readonly BindableProperty HasSmallImageProperty =
        BindableProperty.Create(
            nameof(HasSmallImage),
            typeof(bool),
            typeof(StereoPairControl),
            defaultValue: true,
            propertyChanged: OnHasSmallImageChanged);

    public static readonly BindableProperty HasPositionIndicatorsProperty =
        BindableProperty.Create(
            nameof(HasPositionIndicators),
            typeof(bool),
            typeof(StereoPairControl),
            defaultValue: true,
            propertyChanged: OnHasPositionIndicatorsChanged);

    /// <summary>
    /// Defaults to true, which matches the constructor leaving the swap icon and text visible.
    /// </summary>
    public static readonly BindableProperty CanSwapPositionProperty =
        BindableProperty.Create(
            nameof(CanSwapPosition),
            typeof(bool),
            typeof(StereoPairControl),
            defaultValue: true,
            propertyChanged: OnCanSwapPositionChanged);

    /// <summary>
    /// Defaults to Available, so the callback does not run for the initial state and nothing starts
    /// dimmed.
    /// </summary>
    public static readonly BindableProperty StateProperty =
        BindableProperty.Create(
            nameof(State),
            typeof(PotentialSecondaryState),
            typeof(StereoPairControl),
            defaultValue: PotentialSecondaryState.Available,
            propertyChanged: OnStateChanged);

    /// <summary>
    /// Holds both image containers in absolute positions, so they can be placed by pixel and
    /// translated during a swap.
    /// </summary>
    private readonly AbsoluteLayout _speakersContainer = new();
    private readonly CustomImage _firstProductImage = new();
    private readonly CustomImage _secondProductImage = new();
    private readonly ContentView _firstProductContainer = new();
    private readonly ContentView _secondProductContainer = new();
    private readonly SmallSecondaryButton _firstPlayButton = new();
    private readonly SmallSecondaryButton _secondPlayButton = new();
    private readonly CustomImage _swapImage = new();
    private readonly B21Label _disabledLabel = new();
    /// <summary>
    /// Row whose height follows the control width; SetupImageLayout sets it.
    /// </summary>
    private readonly RowDefinition _speakerRowDefinition = new();
    /// <summary>
    /// Kept as a field so SetSwapState can detach and reattach the same recognizer.
    /// </summary>
    private readonly TapGestureRecognizer _swapGesture = new();
    private readonly H5Label _swapText = new();

    private View? _leftInfoCircle;

    private View? _rightInfoCircle;

    /// <summary>
    /// Speaker row height as a share of the width; 0.3 at a width of 400 gives a row 120 tall.
    /// </summary>
    private double _heightRatio = 0.3;

    /// <summary>
    /// Last width seen above zero; zero until the first size allocation, which stops
    /// SetupImageLayout from doing anything.
    /// </summary>
    private double _width;

    /// <summary>
    /// Side length of each L/R badge and of the swap icon, and also the height of the badge row.
    /// </summary>
    private double _circleRadius = 30;

    private ICommand? _swapCommand;

    /// <summary>
    /// True when the containers sit on the opposite halves, first on the right and second on the
    /// left.
    /// </summary>
    private bool _isSwapped;

    /// <summary>
    /// Stops a second tap from starting a new animation before the current one has finished.
    /// </summary>
    private bool _isSwapAnimating;

    /// <summary>
    /// Order matters: SetupContainers defines the rows and columns that later steps place views
    /// into, and GenerateInfoCircles creates the badges that OnHasPositionIndicatorsChanged reads.
    /// </summary>
    public StereoPairControl()
    {
        SetupContainers();
        GenerateInfoCircles();
        SetupProductImages();
        SetupDisabledLabel();
        SetupSwapButtonAndText();
    }

    /// <summary>
    /// Setting a non-null command adds the first play button to column 0, row 3; a null command
    /// changes the command but leaves the grid as it is.
    /// </summary>
    public ICommand? FirstPlayCommand
    {
        set
        {
            _firstPlayButton.Command = value;
            SetupPlayButton(true);
        }
    }

    public ICommand? SecondPlayCommand
    {
        set
        {
            _secondPlayButton.Command = value;
            SetupPlayButton(false);
        }
    }

    public ICommand? SwapCommand
    {
        get => _swapCommand;
        set => _swapCommand = value;
    }

    public IProduct? FirstProduct
    {
        get => (IProduct?)GetValue(FirstProductProperty);
        set => SetValue(FirstProductProperty, value);
    }

    public string? FirstExternalSpeaker
    {
        get => (string?)GetValue(FirstExternalSpeakerProperty);
        set => SetValue(FirstExternalSpeakerProperty, value);
    }

    public IProduct? SecondProduct
    {
        get => (IProduct?)GetValue(SecondProductProperty);
        set => SetValue(SecondProductProperty, value);
    }

    public string? SecondExternalSpeaker
    {
        get => (string?)GetValue(SecondExternalSpeakerProperty);
        set => SetValue(SecondExternalSpeakerProperty, value);
    }

    public bool HasSmallImage
    {
        get => (bool)GetValue(HasSmallImageProperty);
        set => SetValue(HasSmallImageProperty, value);
    }

    public bool HasPositionIndicators
    {
        get => (bool)GetValue(HasPositionIndicatorsProperty);
        set => SetValue(HasPositionIndicatorsProperty, value);
    }

    public bool CanSwapPosition
    {
        get => (bool)GetValue(CanSwapPositionProperty);
        set => SetValue(CanSwapPositionProperty, value);
    }

    public PotentialSecondaryState State
    {
        get => (PotentialSecondaryState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    /// <summary>
    /// Layout runs again only when the width changes, so repeat allocations of the same width do
    /// nothing.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (width > 0 && width != _width)
        {
            _width = width;
            SetupImageLayout();
            // Translations are offsets from each container's layout position, so after a resize a
            // swapped pair must be shifted by the new half width; at width 400 the first container
            // moves +200 and the second -200.
            if (_isSwapped)
            {
                _firstProductContainer.TranslationX = _width / 2;
                _secondProductContainer.TranslationX = -_width / 2;
            }
        }
    }

    private static void OnFirstProductChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        // A null or non-product value leaves the earlier ProductInfo on the image.
        if (newValue is IProduct product)
        {
            control._firstProductImage.ProductInfo = product.ProductInfo;
        }
    }

    private static void OnSecondProductChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        if (newValue is IProduct product)
        {
            control._secondProductImage.ProductInfo = product.ProductInfo;
        }
    }

    private static void OnFirstExternalSpeakerChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        // A null speaker name leaves the earlier value on the image.
        if (newValue is string speaker)
        {
            control._firstProductImage.ExternalSpeakerAsString = speaker;
        }
    }

    private static void OnSecondExternalSpeakerChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        if (newValue is string speaker)
        {
            control._secondProductImage.ExternalSpeakerAsString = speaker;
        }
    }

    private static void OnHasPositionIndicatorsChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        if (newValue is bool newValueBool)
        {
            // Toggles the L and R badges together.
            control._leftInfoCircle.IsVisible = newValueBool;
            control._rightInfoCircle.IsVisible = newValueBool;
        }
    }

    private static void OnCanSwapPositionChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        if (newValue is bool newValueBool)
        {
            // Hides the icon and its caption together; the tap gesture stays attached, but an
            // invisible icon cannot be tapped.
            control._swapImage.IsVisible = newValueBool;
            control._swapText.IsVisible = newValueBool;
        }
    }

    private static void OnHasSmallImageChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl control)
        {
            return;
        }

        if (newValue is bool newValueBool)
        {
            // Sets the height ratio back to 0.3 and then relayouts, so a change of aspect still
            // recomputes row height and container bounds.
            control._heightRatio = 0.3;
            // True fits the whole image inside its box, while false fills the box and may crop the
            // image.
            control._firstProductImage.Aspect = newValueBool
                ? Aspect.AspectFit
                : Aspect.AspectFill;

            control._secondProductImage.Aspect = newValueBool
                ? Aspect.AspectFit
                : Aspect.AspectFill;
            control.SetupImageLayout();
        }
    }

    private static void OnStateChanged(
        BindableObject bindable,
        object? oldValue,
        object? newValue)
    {
        if (bindable is not StereoPairControl stereoPairControl)
        {
            return;
        }

        // Any value that is not a PotentialSecondaryState is ignored.
        if (newValue is PotentialSecondaryState state)
        {
            stereoPairControl.SetDisabledState(state);
        }
    }

    /// <summary>
    /// Only the second speaker reacts to availability: any state other than Available dims its
    /// badge and image to 0.6, hides its play button, shows the reason label and disables swapping.
    /// </summary>
    private void SetDisabledState(PotentialSecondaryState state)
    {
        var isAvailable = state == PotentialSecondaryState.Available;
        // The badge is checked for null because it is a nullable field and not assigned inline.
        if (_rightInfoCircle != null)
        {
            _rightInfoCircle.Opacity = isAvailable ? 1 : 0.6;
        }

        _secondProductImage.Opacity = isAvailable ? 1 : 0.6;
        // The label shares column 1, row 3 with the second play button, and only one of them is
        // visible at a time.
        _disabledLabel.IsVisible = !isAvailable;
        SetSwapState(isAvailable);

        _secondPlayButton.IsVisible = isAvailable;
        // States with no entry here, Available among them, give an empty message.
        var message = state switch
        {
            PotentialSecondaryState.IncompatibleSoftware => FeatureResources.GeneralSoftwareMismatch,
            PotentialSecondaryState.Disconnected => FeatureResources.GeneralNotConnected,
            PotentialSecondaryState.AlreadyInGroup => FeatureResources.GeneralAlreadyInGroup,
            PotentialSecondaryState.InstalledButNotAPeer => FeatureResources.GeneralNotAPeer,
            _ => string.Empty
        };
        _disabledLabel.Text = message;
    }

    /// <summary>
    /// Swapping is turned off by removing the tap recognizer rather than by hiding the icon, which
    /// stays visible at 0.6 opacity.
    /// </summary>
    private void SetSwapState(bool enabled)
    {
        if (enabled)
        {
            _swapImage.GestureRecognizers.Add(_swapGesture);
            _swapImage.Opacity = 1;
        }
        else
        {
            _swapImage.GestureRecognizers.Remove(_swapGesture);
            _swapImage.Opacity = 0.6;
        }
    }


    /// <summary>
    /// A null SwapCommand, or one whose CanExecute returns false, ignores the tap. The command runs
    /// before the animation starts, and the flag is set before SwapAnimation so that taps during
    /// the animation are blocked.
    /// </summary>
    private void OnSwapTapped()
    {
        if (!_isSwapAnimating && (SwapCommand?.CanExecute(null) ?? false))
        {
            SwapCommand.Execute(null);
            _isSwapAnimating = true;
            SwapAnimation();
        }
    }

#pragma warning disable S3168 // "async" methods should not return "void"
    /// <summary>
    /// Both branches move each container to an absolute target by subtracting its layout X and Y.
    /// With width 400, first X 0 and second X 200, a swap moves the first by +200 and the second by
    /// -200, and a swap back moves both to 0. The containers and the icon flip animate in parallel,
    /// and the flags update only when all three finish.
    /// </summary>
    private async void SwapAnimation()
#pragma warning restore S3168 // "async" methods should not return "void"
    {
        if (_isSwapped)
        {
            // Moves both containers back to their layout positions: the first to translation 0 and
            // the second to half width minus its X, which is 0 when that X is the half width.
            await Task.WhenAll(
                _firstProductContainer.TranslateTo(
                    -_firstProductContainer.X, -_firstProductContainer.Y, 250),
                _secondProductContainer.TranslateTo(
                    (_width / 2) - _secondProductContainer.X, -_secondProductContainer.Y, 250),
                AnimateButtonFlip());

            _isSwapped = false;
            _isSwapAnimating = false;
        }
        else
        {
            // Moves the first container to the right half and the second to the left edge.
            await Task.WhenAll(
                 _firstProductContainer.TranslateTo(
                     (_width / 2) - _firstProductContainer.X, -_firstProductContainer.Y, 250),
                 _secondProductContainer.TranslateTo(
                     -_secondProductContainer.X, 0 - _secondProductContainer.Y, 250),
                 AnimateButtonFlip());

            _isSwapped = true;
            _isSwapAnimating = false;
        }
    }

    /// <summary>
    /// Turns the icon edge-on, mirrors it while it cannot be seen, and then turns it back from the
    /// other side, so it looks flipped. ScaleX is read before SwapAnimation updates _isSwapped, so
    /// a swap gives -1 (mirrored) and a swap back gives 1.
    /// </summary>
    private async Task AnimateButtonFlip()
    {
        await _swapImage.RotateYTo(90, 150, Easing.CubicInOut);
        _swapImage.ScaleX = _isSwapped ? 1 : -1;
        _swapImage.RotationY = -90;
        await _swapImage.RotateYTo(0, 150, Easing.CubicInOut);
    }

    /// <summary>
    /// Does nothing until a width is known. At width 400 and ratio 0.3 the row becomes 120, and the
    /// containers get (0,0,200,120) and (200,0,200,120), which are the two halves.
    /// </summary>
    private void SetupImageLayout()
    {
        if (_width > 0)
        {
            var newHeight = _width * _heightRatio;

            _speakerRowDefinition.Height = newHeight;

            AbsoluteLayout.SetLayoutBounds(
                _firstProductContainer,
                new Rect(0, 0, _width * 0.5, newHeight));

            AbsoluteLayout.SetLayoutBounds(
                _secondProductContainer,
                new Rect(_width / 2, 0, _width * 0.5, newHeight));
        }
    }

    /// <summary>
    /// The icon is centred over the speaker row between both columns, and the caption shares that
    /// cell but is pushed down by a top margin of twice the badge size (60), so it sits below the
    /// icon.
    /// </summary>
    private void SetupSwapButtonAndText()
    {
        _swapGesture.Command = new RelayCommand(OnSwapTapped);
        _swapImage.HeightRequest = _circleRadius;
        _swapImage.WidthRequest = _circleRadius;
        _swapImage.LocalImage = Core.Models.Images.ImageType.ArrowsSwap;
        _swapImage.HorizontalOptions = LayoutOptions.Center;
        _swapImage.VerticalOptions = LayoutOptions.Center;
        _swapImage.GestureRecognizers.Add(_swapGesture);
#pragma warning disable EA0011
        // Spans columns 0 to 1 and row 1, the same cell as the speaker container. It is added
        // later, so it is drawn on top of the images.
        this.Add(_swapImage, 0, 2, 1, 2);
#pragma warning restore EA0011

        _swapText.Margin = new Thickness(0, _circleRadius * 2, 0, 0);
        _swapText.Text = FeatureResources.GeneralSwap;

        _swapText.VerticalOptions = LayoutOptions.Center;
        _swapText.HorizontalOptions = LayoutOptions.Center;
#pragma warning disable EA0011
        this.Add(_swapText, 0, 2, 1, 2);
#pragma warning restore EA0011
    }

    /// <summary>
    /// Hidden at first and shown by SetDisabledState when the state is not Available.
    /// </summary>
    private void SetupDisabledLabel()
    {
        _disabledLabel.IsVisible = false;
        _disabledLabel.HorizontalTextAlignment = TextAlignment.Center;
#pragma warning disable EA0011
        this.Add(_disabledLabel, 1, 3);
#pragma warning restore EA0011
    }

    /// <summary>
    /// The flag chooses the button and column: the first button goes to column 0, the second to
    /// column 1, both in row 3. Nothing is added while that button's command is null.
    /// </summary>
    private void SetupPlayButton(bool isFirstPlayButton)
    {
        if (isFirstPlayButton && _firstPlayButton.Command != null)
        {
            _firstPlayButton.HorizontalOptions = LayoutOptions.Center;
            _firstPlayButton.Text = FeatureResources.StereoPairingPlaySoundLabel;
#pragma warning disable EA0011
            this.Add(_firstPlayButton, 0, 3);
#pragma warning restore EA0011
        }
        else if (!isFirstPlayButton && _secondPlayButton.Command != null)
        {
            _secondPlayButton.HorizontalOptions = LayoutOptions.Center;
            _secondPlayButton.Text = FeatureResources.StereoPairingPlaySoundLabel;
#pragma warning disable EA0011
            this.Add(_secondPlayButton, 1, 3);
#pragma warning restore EA0011
        }
    }

    /// <summary>
    /// Image type starts as Undefined until ProductInfo or an external speaker name is set through
    /// the bindable properties. The final SetupImageLayout call does nothing here because the width
    /// is still zero.
    /// </summary>
    private void SetupProductImages()
    {
        _firstProductImage.HorizontalOptions = LayoutOptions.Center;
        _firstProductImage.ProductImage = ProductImageType.Undefined;
        _firstProductContainer.Content = _firstProductImage;
        _speakersContainer.Children.Add(_firstProductContainer);

        _secondProductImage.HorizontalOptions = LayoutOptions.Center;
        _secondProductImage.ProductImage = ProductImageType.Undefined;
        _secondProductContainer.Content = _secondProductImage;
        _speakersContainer.Children.Add(_secondProductContainer);

        SetupImageLayout();
    }

    /// <summary>
    /// The L badge goes above the left column and the R badge above the right, both in row 0, whose
    /// height equals the badge size.
    /// </summary>
    private void GenerateInfoCircles()
    {
        _leftInfoCircle = CreateInfoCircle("L");
#pragma warning disable EA0011
        this.Add(_leftInfoCircle, 0, 0);
#pragma warning restore EA0011

        _rightInfoCircle = CreateInfoCircle("R");
#pragma warning disable EA0011
        this.Add(_rightInfoCircle, 1, 0);
#pragma warning restore EA0011
    }

    /// <summary>
    /// Two equal star columns split the width in half, which matches the half-width container
    /// bounds. Rows from top to bottom: badges (30), speakers (set from the width), 32, and the
    /// play button or message row (50).
    /// </summary>
    private void SetupContainers()
    {
        ColumnDefinitions =
        [
           new ColumnDefinition { Width = GridLength.Star },
           new ColumnDefinition { Width = GridLength.Star }
        ];

        RowDefinitions =
        [
            new RowDefinition { Height = _circleRadius },
            _speakerRowDefinition,
            new RowDefinition { Height = 32 },
            new RowDefinition { Height = 50 }
        ];

#pragma warning disable EA0011
        // Spans both columns of row 1 so the absolute layout can place each container across the
        // full control width.
        this.Add(_speakersContainer, 0, 2, 1, 2);
#pragma warning restore EA0011
    }

    /// <summary>
    /// A square of side _circleRadius with corner radius half of that draws a circle: side 30 and
    /// corner 15.
    /// </summary>
    private View CreateInfoCircle(string text)
    {
        var label = new H4Label
        {
            Text = text,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.Center,
            TextColor = Colors.White
        };

        return new Border
        {
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
            {
                CornerRadius = _circleRadius / 2
            },
            HeightRequest = _circleRadius,
            WidthRequest = _circleRadius,
            BackgroundColor = OneApp.Styles.RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Center,
            Content = label
        };
    }
}
