/*
 * A titled category cell whose content is a flex layout. The given item list is placed into a new
 * layout view model when the cell is constructed.
 */
using OneApp.Controls.ViewModels.Common;
using OneApp.Core.Models;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;

public class MediaCategoryFlexListCellViewModel : MediaCategoryViewModelBase
{
    public MediaCategoryFlexListCellViewModel(string title, List<FlexItemViewModel> flexItems) : base(title, MediaDataTypesEnum.Unknown)
    {
        FlexLayoutVM = new()
        {
            Items = flexItems
        };
    }

    public AppFlexLayoutViewModel FlexLayoutVM { get; }
}
