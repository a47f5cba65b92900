using System.Collections.Generic;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ConnectedSpeakers;

namespace OneApp.PageModels.ConnectedSpeakers;

/// <summary>
/// Base PageModel which provides common properties to derived description page models.
/// </summary>
public class PortsConnectedPageModelBase : FixedArchetypeModel
{
    /// <summary>
    /// Backing fields for the bindable properties; Set raises change notification only when the
    /// value differs.
    /// </summary>
    private ProductType? _productType;
    private string _subHeaderText = string.Empty;

    /// <summary>
    /// List containing PowerLinkConnectionControlViewModels. Populated in derived classes.
    /// </summary>
    public List<PowerLinkConnectionControlViewModel> PowerLinkConnectionControlViewModels { get; protected set; } = [];

    /// <summary>
    /// The archetype's large title is hidden on every connected-speakers page; derived pages supply
    /// SubHeaderText instead.
    /// </summary>
    public PortsConnectedPageModelBase()
    {
        BigTitleVisible = false;
    }

    /// <summary>
    /// Gets the product type of the main product that the setup is being completed for.
    /// </summary>
    public ProductType? ProductType
    {
        get => _productType;
        protected set => Set(ref _productType, value);
    }

    /// <summary>
    /// Gets the subheader text describing the main product that the setup is being completed for.
    /// </summary>
    public string SubHeaderText
    {
        get => _subHeaderText;
        protected set => Set(ref _subHeaderText, value);
    }
}
