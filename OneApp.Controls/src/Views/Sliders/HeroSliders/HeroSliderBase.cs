/*
 * Builds the shared frame of a hero slider: a rounded grey Border holding a 64-high grid with
 * three columns (auto, star, auto), into which subclasses place side views, step indicators and a
 * thumb. Touches arrive from a TouchBOEffect only after Load subscribes to it, and Unload removes
 * that subscription. Each touch first locks or unlocks scrolling of the nearest IDisableScroll
 * ancestor, then tells the view model that a slide started or stopped, then goes to OnTouches.
 * Only SliderValue changes larger than 0.001 reach OnSliderValueChanged. After the grid's first
 * size change, the ancestor is looked up once and OnInitialLayoutChange runs.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Effects;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Sliders.HeroSliders;
using OneApp.Controls.Views.Sliders.HeroSliders.Sides;
using OneApp.Controls.Views.Sliders.HeroSliders.Steps;
using OneApp.Core.Interfaces;
using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders.HeroSliders;

public abstract class HeroSliderBase : ContentView
{
    private const int SliderHeight = 64;
    public static readonly BindableProperty SliderValueProperty =
        BindableProperty.Create(
            nameof(SliderValue),
            typeof(double),
            typeof(HeroSliderBase),
            0.0,
            BindingMode.TwoWay,
            propertyChanged: OnSliderValuePropertyChanged);

    private readonly Grid _contentGrid;
    private readonly TouchBOEffect _touchEffect;
    private IDisableScroll? _parentScrollingView;

    protected HeroSliderBase()
    {
        var pancakeView = CreateBackgroundPancakeView();
        Content = pancakeView;

        _contentGrid = new Grid
        {
            HeightRequest = SliderHeight,
            ColumnSpacing = 0,
            ColumnDefinitions =
            [
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            ]
        };

        pancakeView.Content = _contentGrid;

        // The spacers are 11 wide and sit at the start of column 0 and the end of column 2. Side
        // views added later share those cells, so each auto column takes the width of its widest
        // child, for example 76 for a side view.
        var leftSpacer = new HeroSliderSpacer { HorizontalOptions = LayoutOptions.Start };
        _contentGrid.Add(leftSpacer);

        var rightSpacer = new HeroSliderSpacer { HorizontalOptions = LayoutOptions.End };
        _contentGrid.Add(rightSpacer, 2);

        _touchEffect = new TouchBOEffect();
        Effects.Add(_touchEffect);
        _contentGrid.SizeChanged += OnContentGridLayoutChanged;
    }

    public double SliderValue
    {
        get => (double)GetValue(SliderValueProperty);
        set => SetValue(SliderValueProperty, value);
    }

    public void Load()
    {
        _touchEffect.TouchAction += OnTouchEffect;
    }

    public void Unload()
    {
        _touchEffect.TouchAction -= OnTouchEffect;
    }

    protected void AddLeftView(HeroSliderSideView sideView)
    {
        sideView.HorizontalOptions = LayoutOptions.Start;
        _contentGrid.Add(sideView);
    }

    protected void AddRightView(HeroSliderSideView sideView)
    {
        sideView.HorizontalOptions = LayoutOptions.End;
        _contentGrid.Add(sideView, 2);
    }

    protected void AddStepIndicator(HeroSliderStepIndicatorsView stepIndicatorsView)
    {
        _contentGrid.Add(stepIndicatorsView, 1);
    }

    protected void AddThumbView(HeroSliderThumbView thumbView)
    {
        _contentGrid.Children.Add(thumbView);
        // Spanning every column lets the thumb start at the left edge of the whole grid, so
        // subclasses can move it across the full width with TranslationX. The column count is read
        // at call time, which gives 3 here.
        Grid.SetColumnSpan(thumbView, _contentGrid.ColumnDefinitions.Count);
    }

    protected virtual void OnInitialLayoutChange()
    {
    }

    protected virtual void OnSliderValueChanged(double oldValue, double newValue)
    {
    }

    protected virtual void OnTouches(TouchBOEventArgs args)
    {
    }

    private static void OnSliderValuePropertyChanged(
        BindableObject bindable,
        object oldvalue,
        object newvalue)
    {
        if (bindable is not HeroSliderBase slider)
        {
            return;
        }

        var oldValue = (double)oldvalue;
        var newValue = (double)newvalue;
        // Changes of 0.001 or less are treated as no change. For example, going from 2.0 to 2.0005
        // is ignored, while going from 2.0 to 3.0 is passed on.
        var value = Math.Abs(oldValue - newValue) > 0.001;
        if (!value)
        {
            return;
        }

        slider.OnSliderValueChanged(oldValue, newValue);
    }

    private void OnContentGridLayoutChanged(object? sender, EventArgs e)
    {
        // The parent chain is only reliable once the view is laid out, so the search waits for the
        // first SizeChanged. Unsubscribing afterwards makes this lookup and OnInitialLayoutChange
        // run only once.
        _parentScrollingView = GetParentScrollingViewIfAny();
        _contentGrid.SizeChanged -= OnContentGridLayoutChanged;
        OnInitialLayoutChange();
    }

    private void OnTouchEffect(object? sender, TouchBOEventArgs args)
    {
        SetScrollEnabledStateOfParentScrollingView(args);

        // Only Pressed and Released reach the view model; Moved and any other type are seen only
        // by OnTouches.
        if (BindingContext is HeroSliderViewModelBase viewModel)
        {
            switch (args.Type)
            {
                case TouchBOActionType.Pressed:
                    viewModel.StartedSlide();
                    break;
                case TouchBOActionType.Released:
                    viewModel.StoppedSlide();
                    break;
            }
        }

        OnTouches(args);
    }

    private Border CreateBackgroundPancakeView()
    {
        return new Border
        {
            BackgroundColor = RalvinexColors.ActionGrey,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = SharedDimens.Spacing32
            }
        };
    }

    private void SetScrollEnabledStateOfParentScrollingView(TouchBOEventArgs args)
    {
        // Pressed and Moved lock the parent's scrolling so that a drag moves the slider instead of
        // the page, and every other type, such as Released, unlocks it. If no ancestor was found,
        // or the first layout has not happened yet, nothing changes.
        if (_parentScrollingView != null)
        {
            switch (args.Type)
            {
                case TouchBOActionType.Pressed:
                case TouchBOActionType.Moved:
                    _parentScrollingView.IsScrollEnabled = false;
                    break;
                default:
                    _parentScrollingView.IsScrollEnabled = true;
                    break;
            }
        }
    }

    private IDisableScroll? GetParentScrollingViewIfAny()
    {
        // Walks up from the immediate parent and returns the closest IDisableScroll, or null once
        // the root is passed.
        var parent = Parent;
        while (parent != null)
        {
            if (parent is IDisableScroll parentScrollable)
            {
                return parentScrollable;
            }
            parent = parent.Parent;
        }

        return null;
    }
}
