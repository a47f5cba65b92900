using OneApp.Core.Models.Images;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// One section of the headset customisation page: its title, its cells, the help text under it,
/// the product image shown with it, and the part and element it belongs to.
/// </summary>
public class SyrotecUiCustomisationSection
{
    public SyrotecUiCustomisationSection(string title, List<SyrotecUiCustomisationCellDefinitionBase> items, string helpText, ProductImageType imageType,
        SyrotecUiCustomisationPartEnum part, SyrotecUiCustomisationElementEnum element)
    {
        Title = title;
        Controls = items;
        Description = helpText;
        ImageType = imageType;
        Part = part;
        Element = element;
    }

    public string Title { get; }

    public List<SyrotecUiCustomisationCellDefinitionBase> Controls { get; }

    public string Description { get; }

    public ProductImageType ImageType { get; }

    public SyrotecUiCustomisationPartEnum Part { get; }

    public SyrotecUiCustomisationElementEnum Element { get; }
}
