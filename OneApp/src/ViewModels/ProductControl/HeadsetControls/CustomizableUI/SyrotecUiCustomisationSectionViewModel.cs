using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// A customisation section as shown: its cells grouped under the title with the help text as
/// footer, the part and element it belongs to, and whether it is shown for the selected part and
/// element.
/// </summary>
public class SyrotecUiCustomisationSectionViewModel : ViewModelBase
{
    private bool _isVisible = true;

    public SyrotecUiCustomisationSectionViewModel(string title, List<ActionCellBaseViewModel> cells, string description,
        SyrotecUiCustomisationPartEnum part, SyrotecUiCustomisationElementEnum element)
    {
        Cells = new GroupObservableCollection<ActionCellBaseViewModel>(title, cells, description);
        Part = part;
        Element = element;
    }

    public GroupObservableCollection<ActionCellBaseViewModel> Cells { get; }

    public SyrotecUiCustomisationPartEnum Part { get; }

    public SyrotecUiCustomisationElementEnum Element { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }
}
