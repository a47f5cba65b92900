using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Application.Helpers;
using OneApp.Application.Models.Products.ListeningModes;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Utilities.Threading;

namespace OneApp.Application.ViewModels.Products.ProductControl.ListeningModes;

/// <summary>
/// One sound feature of a listening mode as the edit page shows it. A value set from the page is
/// written to the product; SetValue only updates the feature and the page.
/// </summary>
public class SoundFeatureViewModel<TValue> : ViewModelBase, ISoundFeature
{
    private readonly IProduct _product;
    private bool _descriptionVisible;

    public SoundFeatureViewModel(ListeningModeSoundFeature<TValue> feature, IProduct product)
    {
        Feature = feature;
        _product = product;
        ViewType = ListeningModeSoundFeatureMapping.GetSoundFeatureViewType(feature.Name);
    }

    public ListeningModeSoundFeature<TValue> Feature { get; }

    public string Name => Feature.Name;

    public ListeningModeSoundFeatureViewType ViewType { get; }

    public List<TValue> Range => Feature.Range;

    /// <summary>
    /// Run after the value changed from outside the page, so the page's own cell shows it.
    /// </summary>
    public ICommand UpdateUICommand { get; set; }

    public bool DescriptionVisible
    {
        get => _descriptionVisible;
        set => Set(ref _descriptionVisible, value);
    }

    public TValue Value
    {
        get => Feature.Value;
        set
        {
            Feature.Value = value;
            RaisePropertyChanged();
            BackgroundTask.RunNonBlocking(ListeningModeHelper.SetAdjustmentAsync(_product, Feature));
        }
    }

    public bool SetValue<T>(T value)
    {
        if (!Feature.SetValue(value))
        {
            return false;
        }

        RaisePropertyChanged(nameof(Value));
        UpdateUICommand?.Execute(null);
        return true;
    }
}
