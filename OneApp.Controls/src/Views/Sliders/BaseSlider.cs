using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Events;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.Sliders;

/// <summary>
/// Whole-number slider driven by a horizontal pan over its full width: one value step is
/// Width / (MaxValue - MinValue) units. Its properties bind to a <see cref="BaseSliderViewModel"/>;
/// the value-changed command runs when a pan completes, and on every step while sliding when
/// UpdateOnSlide is set. Subclasses lay out <see cref="Grid"/>.
/// </summary>
public abstract class BaseSlider : Border
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(BaseSlider), string.Empty, propertyChanged: OnTitleChanged);

    public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(nameof(Value), typeof(int), typeof(BaseSlider), 0, BindingMode.TwoWay, propertyChanged: OnValuePropertyChanged);

    public static readonly BindableProperty MinValueProperty =
        BindableProperty.Create(nameof(MinValue), typeof(int), typeof(BaseSlider), 0, propertyChanged: OnRangeChanged);

    public static readonly BindableProperty MaxValueProperty =
        BindableProperty.Create(nameof(MaxValue), typeof(int), typeof(BaseSlider), 1, propertyChanged: OnRangeChanged);

    public static readonly BindableProperty ValueChangedCommandProperty =
        BindableProperty.Create(nameof(ValueChangedCommand), typeof(Command<int>), typeof(BaseSlider));

    public static readonly BindableProperty SetValueFuncProperty =
        BindableProperty.Create(nameof(SetValueFunc), typeof(Func<int, string>), typeof(BaseSlider), propertyChanged: OnValuePropertyChanged);

    public static readonly BindableProperty UpdateOnSlideProperty =
        BindableProperty.Create(nameof(UpdateOnSlide), typeof(bool), typeof(BaseSlider), false);

    /// <summary>
    /// Raised for each step the user slides the value by; values set in code do not raise it.
    /// </summary>
    public event EventHandler<EventArg<int>> OnValueChanged;

    private int _panStartValue;
    private bool _hasWidth;

    protected BaseSlider()
    {
        StrokeThickness = 0;
        Content = Grid;
        SetupLayout();
        SetupBindings();

        var panGesture = new PanGestureRecognizer();
        panGesture.PanUpdated += OnPanUpdated;
        GestureRecognizers.Add(panGesture);
    }

    protected Grid Grid { get; } = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

    protected B21Label TitleView { get; } = new B21Label();

    protected B21Label ValueView { get; } = new B21Label { HorizontalTextAlignment = TextAlignment.End };

    /// <summary>
    /// Width of one value step; 0 until the slider has a width.
    /// </summary>
    protected double WidthPrValue => Width > 0 && MaxValue > MinValue ? Width / (MaxValue - MinValue) : 0;

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public int Value
    {
        get => (int)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public int MinValue
    {
        get => (int)GetValue(MinValueProperty);
        set => SetValue(MinValueProperty, value);
    }

    public int MaxValue
    {
        get => (int)GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }

    public Command<int> ValueChangedCommand
    {
        get => (Command<int>)GetValue(ValueChangedCommandProperty);
        set => SetValue(ValueChangedCommandProperty, value);
    }

    public Func<int, string> SetValueFunc
    {
        get => (Func<int, string>)GetValue(SetValueFuncProperty);
        set => SetValue(SetValueFuncProperty, value);
    }

    public bool UpdateOnSlide
    {
        get => (bool)GetValue(UpdateOnSlideProperty);
        set => SetValue(UpdateOnSlideProperty, value);
    }

    protected virtual void SetupLayout()
    {
        TitleView.VerticalOptions = LayoutOptions.Center;
        ValueView.VerticalOptions = LayoutOptions.Center;
        TitleView.Padding = new Thickness(16, 0);
        ValueView.Padding = new Thickness(16, 0);
    }

    protected virtual void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);
        this.SetBinding(TitleProperty, nameof(BaseSliderViewModel.Title));
        this.SetBinding(MinValueProperty, nameof(BaseSliderViewModel.MinValue));
        this.SetBinding(MaxValueProperty, nameof(BaseSliderViewModel.MaxValue));
        SetBinding(ValueProperty, new Binding(nameof(BaseSliderViewModel.Value), BindingMode.TwoWay));
        this.SetBinding(ValueChangedCommandProperty, nameof(BaseSliderViewModel.ValueChangedCommand));
        this.SetBinding(SetValueFuncProperty, nameof(BaseSliderViewModel.SetValueFunc));
        this.SetBinding(UpdateOnSlideProperty, nameof(BaseSliderViewModel.UpdateOnSlide));
    }

    protected virtual void OnStartPanning()
    {
    }

    protected virtual void OnRunningPanning(double movedX)
    {
        if (UpdateOnSlide)
        {
            ValueChangedCommand?.Execute(Value);
        }
    }

    protected virtual void OnCompletePanning(double movedX)
    {
        ValueChangedCommand?.Execute(Value);
    }

    /// <summary>
    /// Runs once, when the slider first gets its width.
    /// </summary>
    protected virtual void SetInitialWidth()
    {
        SetWidth();
    }

    /// <summary>
    /// Runs when the width, the range or the value changes.
    /// </summary>
    protected virtual void SetWidth()
    {
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        if (width <= 0)
        {
            return;
        }

        if (!_hasWidth)
        {
            _hasWidth = true;
            SetInitialWidth();
        }
        else
        {
            SetWidth();
        }
    }

    /// <summary>
    /// The value follows the finger from where the pan started, one step per WidthPrValue units,
    /// kept within MinValue and MaxValue.
    /// </summary>
    private void OnPanUpdated(object? sender, PanUpdatedEventArgs e)
    {
        if (!IsEnabled)
        {
            return;
        }

        switch (e.StatusType)
        {
            case GestureStatus.Started:
                _panStartValue = Value;
                OnStartPanning();
                break;
            case GestureStatus.Running:
                var previousValue = Value;
                Value = ValueForPan(e.TotalX);
                if (Value != previousValue)
                {
                    OnValueChanged?.Invoke(this, new EventArg<int>(Value));
                }
                OnRunningPanning(e.TotalX);
                break;
            case GestureStatus.Completed:
            case GestureStatus.Canceled:
                OnCompletePanning(e.TotalX);
                break;
        }
    }

    private int ValueForPan(double movedX)
    {
        var widthPrValue = WidthPrValue;
        if (widthPrValue <= 0)
        {
            return Value;
        }

        var value = _panStartValue + (int)Math.Round(movedX / widthPrValue);
        return Math.Clamp(value, MinValue, Math.Max(MinValue, MaxValue));
    }

    private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is BaseSlider slider)
        {
            slider.TitleView.Text = slider.Title;
        }
    }

    private static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is BaseSlider slider)
        {
            slider.ValueView.Text = slider.SetValueFunc?.Invoke(slider.Value) ?? slider.Value.ToString();
            slider.SetWidth();
        }
    }

    private static void OnRangeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is BaseSlider slider)
        {
            slider.SetWidth();
        }
    }
}
