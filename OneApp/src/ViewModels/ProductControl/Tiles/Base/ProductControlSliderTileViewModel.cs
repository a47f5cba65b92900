/*
 * Base for tiles driven by a stepped slider. The view binds SliderValue as a step index from 0 to
 * NumberOfSteps minus 1. Subclasses read and write the protected Value instead, which is mapped
 * linearly onto the MinMaxValue range. Writing SliderValue calls the OnValueChanged hook only when
 * the index actually changes. IsSliding drives IsSlidingCompleted, which turns false while the
 * user drags and true again one second after release.
 */
using Microsoft.Maui.Graphics;
using OneApp.Application.Providers.Connectivity;
using OneApp.Application.Services;
using OneApp.Controllers;
using OneApp.Core.Abstracts;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Utilities.Attributes.DependencyInjection;
using OneApp.Utilities.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Events;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles.Base;

public abstract class ProductControlSliderTileViewModel : ProductControlTileBaseViewModel
{
    private readonly int _numberOfSteps;
    private int _sliderValue;
    private bool _isSliding;
    private string _minText = string.Empty;
    private string _maxText = string.Empty;
    private bool _isSlidingCompleted = true;

    /// <summary>
    /// Inclusive range (min, max) that step 0 and the last step map to; both conversions read it on
    /// every call, so set it before using Value.
    /// </summary>
    protected (int, int) MinMaxValue { get; set; } = (0, 100);

    /// <summary>
    /// Tiles of this kind always span four columns; the default of 13 steps gives indices 0 to 12.
    /// </summary>
    public ProductControlSliderTileViewModel(IProduct product, int numberOfSteps = 13)
        : base(product, 4)
    {
        _numberOfSteps = numberOfSteps;
    }


    public int SliderValue
    {
        get => _sliderValue;
        set
        {
            if (Set(ref _sliderValue, value))
            {
                OnValueChanged();
            }
        }
    }

    public virtual LottieAnimationTypes MinAnimation { get; }
    public virtual LottieAnimationTypes MaxAnimation { get; }
    public virtual string? SemanticSliderType { get; }

    public string MinText
    {
        get => _minText;
        set => Set(ref _minText, value);
    }

    public string MaxText
    {
        get => _maxText;
        set => Set(ref _maxText, value);
    }
    public bool IsSlidingCompleted
    {
        get => _isSlidingCompleted;
        set => Set(ref _isSlidingCompleted, value);
    }

    /// <summary>
    /// Every assignment of false, not only a change, starts the delayed completion, while true
    /// clears IsSlidingCompleted at once.
    /// </summary>
    public bool IsSliding
    {
        get => _isSliding;

        set
        {
            Set(ref _isSliding, value);

            if (value)
            {
                IsSlidingCompleted = false;
            }
            else
            {
                OnSlideCompleted();
            }
        }
    }

    public int NumberOfSteps => _numberOfSteps;
    public virtual bool MidStepIsBlack => false;

    public virtual bool ShowMinAndMaxText => false;

    protected virtual void OnValueChanged()
    {
    }

    protected async void OnSlideCompleted()
    {
        await Task.Delay(TimeSpan.FromSeconds(1));
        IsSlidingCompleted = true;
    }

    protected int Value
    {
        get => ConvertSliderValueToValue(_sliderValue);
        set => SliderValue = ConvertValueToSliderValue(value);
    }

    /// <summary>
    /// Example with range (0, 100) and 13 steps: value 30 gives 30 * 12 / 100 = 3.6, which rounds
    /// to step 4.
    /// </summary>
    protected int ConvertValueToSliderValue(int value)
    {
        return (int)Math.Round((float)(value - MinMaxValue.Item1) * (_numberOfSteps - 1) / (MinMaxValue.Item2 - MinMaxValue.Item1));
    }

    /// <summary>
    /// Example with range (0, 100) and 13 steps: step 4 gives 4 * 100 / 12 = 33.3, which rounds to
    /// 33, so a value does not always survive a round trip through the slider.
    /// </summary>
    protected int ConvertSliderValueToValue(int value)
    {
        return (int)Math.Round(value * (MinMaxValue.Item2 - MinMaxValue.Item1) / (float)(_numberOfSteps - 1)) + MinMaxValue.Item1;
    }
}
