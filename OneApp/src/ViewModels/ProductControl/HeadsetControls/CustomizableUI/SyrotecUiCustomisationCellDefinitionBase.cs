namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// A cell of a customisation section, known by its title.
/// </summary>
public abstract class SyrotecUiCustomisationCellDefinitionBase
{
    protected SyrotecUiCustomisationCellDefinitionBase(string title)
    {
        Title = title;
    }

    public string Title { get; }
}
