/*
 * Implements a stepped horizontal slider tile: a rounded track with tick marks, a yellow thumb
 * that is a circle at the two end steps and a narrow bar at the middle steps, and an animated icon
 * at each end. Touch events from an effect drive it: a press records the start point and finds a
 * scrollable ancestor, a move maps the thumb's x position to a step and sets Value, and an end or
 * cancel restores scrolling and treats a short tap on an end icon as a jump to that end. Value is
 * bound two-way to the view model's SliderValue, and each change raises ValueChanged and animates
 * the thumb. Tick positions and step boundaries depend on width, so they are recomputed in
 * OnSizeAllocated. Touches are ignored while the tile is not connected.
 */
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles;

public class ProductControlSliderTile : ProductControlTileBase
{
    /// <summary>
    /// Defaults to OneWay, but the constructor binds it TwoWay so drags are written back to the
    /// view model.
    /// </summary>
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(int), typeof(ProductControlSliderTile), 0,
        propertyChanged: OnValuePropertyChanged, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Carries the new step index, widened from int to double.
    /// </summary>
    public event EventHandler<double> ValueChanged;

    public int Value
    {
        get => (int)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }
    private bool _isConnected;

    /// <summary>
    /// Also set by OnReachable and OnNotReachable, and checked at the start of every touch event.
    /// </summary>
    public bool IsConnected
    {
        get => _isConnected;
        set => _isConnected = value;
    }

    /// <summary>
    /// Replaced in the constructor by the view model's count. Steps run from 0 to N-1: 0 and N-1
    /// are the two ends, and each of the N-2 middle steps gets one tick mark.
    /// </summary>
    private readonly int _numberOfSteps = 13;

    private const int SliderHeight = 64;
    private const int SliderThumbSize = 48;
    private const int SliderThumbSmallWidth = 5;
    private const int SliderThumbSmallHeight = 30;
    private const int SliderThumbMargin = 8;
    private const int IconSize = 40;
    private const double IndicatorHeight = 16;
    private const double IndicatorWidth = 3;
    private const uint MoveAnimationTime = 20;
    private const uint SizeAnimationTime = 150;

    /// <summary>
    /// Looked up once, on the first press; the flag stops the parent walk from repeating when no
    /// ancestor is found.
    /// </summary>
    private OneApp.Core.Interfaces.IDisableScroll _parentScroll;
    private bool _triedGettingScrollView;

    private readonly List<BoxView> _trackIndicators = new();
    private readonly OneApp.Controls.Views.General.AppAnimationView _leftAnimation = new();
    private readonly OneApp.Controls.Views.General.AppAnimationView _rightAnimation = new();
    private readonly AbsoluteLayout _layout = new();
    private readonly BoxView _background = new();
    private readonly Border _thumbFrame = new();
    private readonly OneApp.Controls.Views.Labels.B22Label _minTextView = new();
    private readonly OneApp.Controls.Views.Labels.B22Label _maxTextView = new();

    /// <summary>
    /// Thumb-centre x limits of the middle range, set by UpdateTrackIndicators. Left of the first
    /// limit means step 0, right of the last means step N-1.
    /// </summary>
    private double _firstMidStep;
    private double _lastMidStep;
    private double _width;
    /// <summary>
    /// The step the thumb was last animated to; -1 forces the next UpdateThumbPosition to animate.
    /// </summary>
    private int _shownValue;

    /// <summary>
    /// Touch point and thumb centre captured on press; a drag moves the thumb by the finger's
    /// delta, so the grab offset is kept.
    /// </summary>
    private double _startMoveX;
    private double _startMoveY;
    private double _startThumbX;
    private readonly OneApp.ViewModels.ProductControl.Tiles.Base.ProductControlSliderTileViewModel _viewModel;

    /// <summary>
    /// NumberOfSteps must be read before GenerateTrackIndicators, which creates N-2 ticks. The
    /// order of child additions sets drawing order: background, ticks, thumb, icons, texts.
    /// </summary>
    public ProductControlSliderTile(OneApp.ViewModels.ProductControl.Tiles.Base.ProductControlSliderTileViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        _numberOfSteps = viewModel.NumberOfSteps;
        SetupContainer();
        GenerateTrackIndicators();
        SetupThumb();
        SetupIcons();

        if (_viewModel.ShowMinAndMaxText)
            SetupMinMaxTextViews();

        var effect = new OneApp.Controls.Effects.TouchBOEffect();
        effect.TouchAction += OnTouchEffect;
        Effects.Add(effect);

        SetBinding(ValueProperty, new Binding(nameof(OneApp.ViewModels.ProductControl.Tiles.Base.ProductControlSliderTileViewModel.SliderValue), BindingMode.TwoWay));
    }

    public override void OnReachable()
    {
        base.OnReachable();
        _isConnected = true;
        // Content is fully opaque when reachable and half transparent when not.
        Content.FadeTo(1, 250);
    }

    public override void OnNotReachable()
    {
        base.OnNotReachable();
        _isConnected = false;
        Content.FadeTo(0.5, 250);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Only a new positive width triggers relayout; a change in height alone does nothing.
        if (_width != width && width > 0)
        {
            _width = width;
            AbsoluteLayout.SetLayoutBounds(_background, new Rect(0, 0, _layout.Width, 64.0));
            UpdateTrackIndicators();
            UpdateThumbPosition();
            UpdateTrackIcons();
        }
    }

    static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var slider = (ProductControlSliderTile)bindable;

        slider.ValueChanged?.Invoke(slider, (int)newValue);
        slider.UpdateThumbPosition();
    }

    private void OnTouchEffect(object sender, OneApp.Controls.Effects.TouchBOEventArgs args)
    {
        if (!_isConnected)
            return;

        switch (args.Type)
        {
            case OneApp.Controls.Effects.TouchBOActionType.Pressed:

                _viewModel.IsSliding = true;

                _startMoveX = args.Location.X;
                _startMoveY = args.Location.Y;
                // The thumb is placed through translation, so its centre in layout coordinates is
                // TranslationX plus half its width.
                _startThumbX = _thumbFrame.TranslationX + _thumbFrame.Width / 2;

                if (_parentScroll == null && !_triedGettingScrollView)
                {
                    _parentScroll = GetDisableScroll();
                    _triedGettingScrollView = true;
                }

                if (_viewModel.ShowMinAndMaxText)
                {
                    _minTextView.FadeTo(1, 250);
                    _maxTextView.FadeTo(1, 250);
                    _leftAnimation.FadeTo(0, 250);
                    _rightAnimation.FadeTo(0, 250);
                }

                break;

            // Moves are handled only after a press has set IsSliding.
            case OneApp.Controls.Effects.TouchBOActionType.Moved when _viewModel.IsSliding:

                double deltaX = args.Location.X - _startMoveX;
                double deltaY = args.Location.Y - _startMoveY;

                // A mainly horizontal drag (more than 8 across, under 5 down) turns off parent
                // scrolling; it stays off until Ended or Cancelled.
                if (Math.Abs(deltaX) > 8 && Math.Abs(deltaY) < 5)
                {
                    if (_parentScroll != null)
                        _parentScroll.IsScrollEnabled = false;
                }

                double thumbX = _startThumbX + deltaX;

                // The end steps need no rounding, and they give no haptic click.
                if (thumbX < _firstMidStep)
                    Value = 0;
                else if (thumbX > _lastMidStep)
                    Value = _numberOfSteps - 1;
                else
                {
                    // Example with Width 352 and 13 steps: the limits are 68 and 304, so each step
                    // spans 236 / 11 ≈ 21.45. A thumb x of 150 gives (150 - 68) / 21.45 ≈ 3.8,
                    // truncated to 3.
                    var trackStepSize = (_lastMidStep - _firstMidStep) / (_numberOfSteps - 2);
                    var selected = (int)((thumbX - _firstMidStep) / trackStepSize);

                    // Shifted by one because index 0 is the left end, not the first tick; the
                    // example above becomes step 4.
                    selected++;

                    selected = selected < 1 ? 1 : selected;
                    selected = selected > _numberOfSteps - 1 ? _numberOfSteps - 1 : selected;

                    // The click fires only when the middle step actually changes, not on every
                    // move.
                    if (Value != selected)
                    {
                        Value = selected;
                        HapticFeedback.Perform(HapticFeedbackType.Click);
                    }
                }
                // Logged on every move event, including ones that leave Value unchanged.
                _logger.Debug(() => $"Hero slider volume change to: {Value}");

                break;

            case OneApp.Controls.Effects.TouchBOActionType.Ended:
            case OneApp.Controls.Effects.TouchBOActionType.Cancelled:

                if (_parentScroll != null)
                    _parentScroll.IsScrollEnabled = true;

                // Both distances under 10 count as a tap, not a drag; the tap is then hit-tested
                // against the end icons.
                double distanceX = Math.Abs(args.Location.X - _startMoveX);
                double distanceY = Math.Abs(args.Location.Y - _startMoveY);

                if (distanceX < 10 && distanceY < 10)
                {
                    var isANCClick = IsANCClick(args.Location.X, args.Location.Y);
                    var isTransparencyClick = IsTransparencyClick(args.Location.X, args.Location.Y);

                    if (isANCClick)
                        Value = 0;

                    if (isTransparencyClick)
                        Value = _numberOfSteps - 1;
                }

                if (_viewModel.ShowMinAndMaxText)
                {
                    _minTextView.FadeTo(0, 250);
                    _maxTextView.FadeTo(0, 250);
                    _leftAnimation.FadeTo(1, 250);
                    _rightAnimation.FadeTo(1, 250);
                }

                // Cleared last, so later Moved events are ignored until the next press.
                _viewModel.IsSliding = false;

                break;
        }
    }

    /// <summary>
    /// Creates one tick per middle step. With MidStepIsBlack, the tick at index round((N-3)/2) is
    /// black; for 13 steps that is index 5, which is step 6 of 0..12.
    /// </summary>
    private void GenerateTrackIndicators()
    {
        for (int i = 0; i < _numberOfSteps - 2; i++)
        {
            var color = _viewModel.MidStepIsBlack && Math.Round((_numberOfSteps - 3) / 2.0) == i ? OneApp.Styles.RalvinexColors.RalvinexBlack : OneApp.Styles.RalvinexColors.SelectedGrey;
            var boxView = new BoxView { BackgroundColor = color };
            _trackIndicators.Add(boxView);
            _layout.Children.Add(boxView);
        }
    }

    private void UpdateTrackIcons()
    {
        // Right icon sits 12 from the right edge and 12 from the top; the max label sits 43 from
        // the right edge, level with the min label.
        var rightX = _layout.Width - 12 - 40;

        AbsoluteLayout.SetLayoutBounds(_rightAnimation, new Rect(rightX, IconSize - 28, IconSize, IconSize));

        var maxPointX = _layout.Width - 43;
        AbsoluteLayout.SetLayoutBounds(_maxTextView, new Rect(maxPointX, IconSize - 16, 23, IndicatorHeight));
    }


    private void UpdateTrackIndicators()
    {
        // 112 reserves 8 + 48 on each side for the end positions. The remaining width is split
        // into N-1 gaps, so the last tick lands one gap before Width - 56.
        double stepSize = (Width - 112) / (_numberOfSteps - 1);
        var firstX = SliderThumbMargin + SliderThumbSize + stepSize;
        var x = firstX;

        foreach (var indicator in _trackIndicators)
        {
            AbsoluteLayout.SetLayoutBounds(indicator, new Rect(x, 24, IndicatorWidth, IndicatorHeight));
            x += stepSize;
        }

        // Each limit is widened by the margin: for Width 352 and 13 steps, ticks run from 76 to
        // 276, and the limits are 68 and Width - 48 = 304.
        _firstMidStep = firstX - SliderThumbMargin;
        _lastMidStep = x + SliderThumbMargin;

        // Ticks have moved, so the thumb must be placed again even if Value is unchanged.
        _shownValue = -1;
    }

    /// <summary>
    /// Runs as async void while Value may keep changing, so after each await it compares Value to
    /// the captured target and stops if a newer call has taken over. _shownValue is set up front so
    /// a repeat call for the same value returns at once.
    /// </summary>
    private async void UpdateThumbPosition()
    {
        if (_shownValue == Value)
            return;
        var oldValue = _shownValue;
        _shownValue = Value;
        var target = Value;

        // At the left end, the thumb first slides as a bar to near the left edge, then grows into
        // a 48-wide circle (radius 24) and plays the left icon.
        if (Value == 0)
        {
            var smallBounds = new Rect(29, SliderThumbMargin + 9, SliderThumbSmallWidth, SliderThumbSmallHeight);
            await LayoutTo(_thumbFrame, smallBounds);
            if (Value != target)
                return;

            var largeBounds = new Rect(SliderThumbMargin, SliderThumbMargin, SliderThumbSize, SliderThumbSize);
            await Task.WhenAll(OneApp.Controls.Helpers.AnimationHelper.CornerRadiusTo(_thumbFrame, SliderThumbSize / 2, SizeAnimationTime, null), LayoutTo(_thumbFrame, largeBounds));
            if (Value != target)
                return;
            _leftAnimation.Play();
        }
        else if (_trackIndicators.Count >= Value)
        {
            var view = _trackIndicators[Value - 1];

            // Coming from an end, the thumb first moves as a circle centred on the tick, then
            // shrinks into a bar with radius 5/2 = 2 (integer division). Between middle steps it
            // stays a bar and only slides.
            if (oldValue == 0 || oldValue == _numberOfSteps - 1)
            {
                var largeBounds = new Rect(view.X + (IndicatorWidth / 2) - (SliderThumbSize / 2), SliderThumbMargin, SliderThumbSize, SliderThumbSize);
                await LayoutTo(_thumbFrame, largeBounds);
                if (Value != target)
                    return;

                var smallBounds = new Rect(view.X + (IndicatorWidth / 2) - SliderThumbSmallWidth / 2, SliderThumbMargin + 9, SliderThumbSmallWidth, SliderThumbSmallHeight);
                await Task.WhenAll(OneApp.Controls.Helpers.AnimationHelper.CornerRadiusTo(_thumbFrame, SliderThumbSmallWidth / 2, SizeAnimationTime, null), LayoutTo(_thumbFrame, smallBounds));
            }
            else
            {
                var smallBounds = new Rect(view.X + (IndicatorWidth / 2) - SliderThumbSmallWidth / 2, SliderThumbMargin + 9, SliderThumbSmallWidth, SliderThumbSmallHeight);
                await LayoutTo(_thumbFrame, smallBounds);
            }
        }
        else
        {
            // Mirrors the left-end branch: it slides as a bar to near the right edge, grows into a
            // circle and plays the right icon.
            var smallBounds = new Rect(Width - SliderThumbMargin - 21, SliderThumbMargin + 9, SliderThumbSmallWidth, SliderThumbSmallHeight);
            await LayoutTo(_thumbFrame, smallBounds);
            if (Value != target)
                return;

            var largeBounds = new Rect(Width - SliderThumbMargin - SliderThumbSize, SliderThumbMargin, SliderThumbSize, SliderThumbSize);
            await Task.WhenAll(OneApp.Controls.Helpers.AnimationHelper.CornerRadiusTo(_thumbFrame, SliderThumbSize / 2, SizeAnimationTime, null), LayoutTo(_thumbFrame, largeBounds));
            if (Value != target)
                return;
            _rightAnimation.Play();
        }
        _shownValue = Value;
    }

    /// <summary>
    /// Animates translation, width and height together over 250 ms. Position is held in
    /// TranslationX/Y, which the touch handler reads back.
    /// </summary>
    private Task LayoutTo(View view, Rect bounds)
    {
        Task<bool> translateTask = view.TranslateTo(bounds.X, bounds.Y, 250, null);
        Task<bool> widthTask = OneApp.Controls.Helpers.AnimationHelper.WidthTo(view, bounds.Width, 250, null);
        Task<bool> heightTask = OneApp.Controls.Helpers.AnimationHelper.HeightTo(view, bounds.Height, 250, null);
        return Task.WhenAll(translateTask, widthTask, heightTask);
    }

    private void SetupContainer()
    {
        _background.BackgroundColor = OneApp.Styles.RalvinexColors.ActionGrey;
        _background.CornerRadius = 64.0 / 2;
        _background.HeightRequest = 64.0;
        _layout.Children.Add(_background);
        // Accessibility description joins SemanticSliderType and SliderValue with a space, and the
        // layout is announced as a button.
        var button = new MultiBinding { Bindings = { new Binding(nameof(_viewModel.SemanticSliderType)), new Binding(nameof(_viewModel.SliderValue)) }, StringFormat = "{0} {1}" };
        _layout.SetBinding(OneApp.Controls.Helpers.Accessibility.AccessibilityBehaviour.DescriptionProperty, button);
        OneApp.Controls.Helpers.Accessibility.AccessibilityHelper.SetAccessibilityRole(_layout, OneApp.Controls.Helpers.Accessibility.AccessibilityViewType.Button);
        Content = _layout;
    }

    /// <summary>
    /// Icons are input-transparent so touches reach the tile's effect; they are hit-tested by
    /// bounds instead. The right icon's x depends on width and is set in UpdateTrackIcons.
    /// </summary>
    private void SetupIcons()
    {
        _leftAnimation.AnimationType = _viewModel.MinAnimation;
        _leftAnimation.AutoPlay = false;
        _leftAnimation.HeightRequest = IconSize;
        _leftAnimation.WidthRequest = IconSize;
        _leftAnimation.InputTransparent = true;
        _layout.Children.Add(_leftAnimation);

        AbsoluteLayout.SetLayoutBounds(_leftAnimation, new Rect(20 - 8, IconSize - 28, IconSize, IconSize));

        _rightAnimation.AnimationType = _viewModel.MaxAnimation;
        _rightAnimation.AutoPlay = false;
        _rightAnimation.HeightRequest = IconSize;
        _rightAnimation.WidthRequest = IconSize;
        _rightAnimation.InputTransparent = true;
        _layout.Children.Add(_rightAnimation);
    }

    /// <summary>
    /// Labels start invisible; a press fades them in while fading the icons out, and release
    /// reverses this.
    /// </summary>
    private void SetupMinMaxTextViews()
    {
        _minTextView.SetBinding(Label.TextProperty, new Binding(nameof(_viewModel.MinText)));
        _minTextView.Opacity = 0;
        _minTextView.HorizontalTextAlignment = TextAlignment.Center;
        _layout.Children.Add(_minTextView);

        AbsoluteLayout.SetLayoutBounds(_minTextView, new Rect(8 + 12, IconSize - 16, 23, IndicatorHeight));

        _maxTextView.SetBinding(Label.TextProperty, new Binding(nameof(_viewModel.MaxText)));
        _maxTextView.HorizontalTextAlignment = TextAlignment.Center;
        _maxTextView.Opacity = 0;
        _layout.Children.Add(_maxTextView);
    }

    /// <summary>
    /// The thumb starts as a 48-unit circle, radius 24, matching the end-step shape.
    /// </summary>
    private void SetupThumb()
    {
        _thumbFrame.BackgroundColor = OneApp.Styles.RalvinexColors.RalvinexYellow;
        _thumbFrame.WidthRequest = 48;
        _thumbFrame.HeightRequest = 48;
        _thumbFrame.Padding = 0;
        _thumbFrame.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 24 };
        _layout.Children.Add(_thumbFrame);

        AbsoluteLayout.SetLayoutBounds(_leftAnimation, new Rect(4 + 4 + 48, 4 + 4, SliderThumbSize, SliderThumbSize));
    }

    /// <summary>
    /// Returns the nearest ancestor that implements the interface, or null once the chain of
    /// parents runs out.
    /// </summary>
    private OneApp.Core.Interfaces.IDisableScroll GetDisableScroll()
    {
        Element parent = Parent;
        while (parent != null)
        {
            OneApp.Core.Interfaces.IDisableScroll ancestor = parent as OneApp.Core.Interfaces.IDisableScroll;
            if (ancestor != null)
                return ancestor;
            parent = parent.Parent;
        }
        return null;
    }

    private bool IsANCClick(double x, double y) => IsInsideView(_leftAnimation, x, y);
    private bool IsTransparencyClick(double x, double y) => IsInsideView(_rightAnimation, x, y);
    /// <summary>
    /// Strict comparisons, so a touch exactly on an icon's edge counts as outside. The touch
    /// location is compared directly with the icon's X and Y in the layout.
    /// </summary>
    private bool IsInsideView(View view, double x, double y) => view.X < x && view.X + view.Width > x && view.Y < y && view.Y + view.Height > y;

    private static readonly OneApp.Logging.ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger(nameof(ProductControlSliderTile));
}
