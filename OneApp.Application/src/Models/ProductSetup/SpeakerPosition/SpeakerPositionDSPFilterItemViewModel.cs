using OneApp.Application.Mappers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Models.ProductSetup.SpeakerPosition;

/// <summary>
/// A view model for a speaker position DSP filter item.
/// </summary>
public class SpeakerPositionDSPFilterItemViewModel : SpeakerPositionItemViewModelBase
{
    /// <summary>
    /// Stored through Set so that binding sees changes.
    /// </summary>
    private SoundDspFilterType _dspFilterType;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dspFilterType">The type of the DSP filter this view model represents.</param>
    /// <param name="productType">The type of the product this view model represents.</param>
    /// <param name="isSelected">Indicates if this view model is the currently selected.</param>
    public SpeakerPositionDSPFilterItemViewModel(SoundDspFilterType dspFilterType, ProductType productType, bool isSelected = false) : base(productType, isSelected)
    {
        // The filter type must be set before Name, because the translated name is read from the
        // property.
        DspFilterType = dspFilterType;
        // The name is computed once here. It does not follow later changes to the filter type.
        Name = SoundDspFilterMapper.GetTranslatedName(DspFilterType);
    }
    
    public SoundDspFilterType DspFilterType
    {
        get => _dspFilterType;
        private set => Set(ref _dspFilterType, value);
    }
}
