using OneApp.Core.Models;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Models.ProductSetup.SpeakerPosition;

/// <summary>
/// The base class for speaker position view models.
/// </summary>
public abstract class SpeakerPositionItemViewModelBase : ViewModelBase, ISpeakerPosition
{
    /// <summary>
    /// Name and IsSelected go through Set so that bound views see changes. ProductType is fixed
    /// once the object is built.
    /// </summary>
    private string _name;
    private bool _isSelected;
    
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productType">The type of the product this view model represents.</param>
    /// <param name="isSelected">Indicates if this view model is the currently selected.</param>
    public SpeakerPositionItemViewModelBase(ProductType productType, bool isSelected)
    {
        ProductType = productType;
        // Going through the setter means Set also runs during construction.
        IsSelected = isSelected;
    }
    
    /// <summary>
    /// Indicates the type of the product this view model represents.
    /// </summary>
    public ProductType ProductType { get; }
    
    /// <summary>
    /// The name of the speaker position.
    /// </summary>
    public string Name
    {
        get => _name;
        // Only subclasses assign the name, each one from its own mapper.
        protected set => Set(ref _name, value);
    }
    
    /// <summary>
    /// Indicates if this speaker position is selected.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        // The setter is public so that a list can move the selection between items. Nothing here
        // keeps the selection to a single item.
        set => Set(ref _isSelected, value);
    }
}
