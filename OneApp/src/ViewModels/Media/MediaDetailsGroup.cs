/*
 * A named list of item cells for a details page. It is tagged with a group type and gets a header
 * view model that shows the group name.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media;

public class MediaDetailsGroup : GroupList<MediaListItemCellViewModelBase>
{
    public MediaDetailsGroup(string groupName, MediaDetailsGroupType groupType) : base(groupName)
    {
        GroupType = groupType;
        GroupHeaderVM = new MediaCategoryHeaderViewModel(groupName);
    }

    public MediaDetailsGroupType GroupType { get; }

    public MediaCategoryHeaderViewModel GroupHeaderVM { get; }
}
