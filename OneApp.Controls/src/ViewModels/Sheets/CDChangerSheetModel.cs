/*
 * Holds the disc and track options for a CD changer sheet in an observable collection, which can
 * be swapped as a whole through Set.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Sheets;

public class CDChangerSheetModel : ViewModelBase
{
    /// <summary>
    /// The constructor always replaces this empty collection with its argument, which may be null.
    /// </summary>
    private ObservableCollection<CDItemCellViewModel> _options = new();

    public CDChangerSheetModel(ObservableCollection<CDItemCellViewModel> options)
    {
        _options = options;
    }

    public ObservableCollection<CDItemCellViewModel> Options
    {
        get => _options;
        set => Set(ref _options, value);
    }
}
