/*
 * Collection of tags held in a DispatchedObservableCollection; CreateAndAddTag builds a tag from
 * its arguments, appends it and returns it.
 */
using OneApp.Controls.Common;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.Media;

public class TagsViewModel : ControlViewModelBase
{
    public TagsViewModel()
    {
        Tags = new DispatchedObservableCollection<TagViewModel>();
    }

    public DispatchedObservableCollection<TagViewModel> Tags { get; }

    public TagViewModel CreateAndAddTag(string tagTitle, FontImageEnum iconImageType = FontImageEnum.None, TagStyleTypesEnum tagStyle = TagStyleTypesEnum.Default, string clickedTagText = "")
    {
        var tagVM = new TagViewModel(tagTitle, iconImageType, tagStyle, clickedTagText);
        Tags.Add(tagVM);
        return tagVM;
    }
}
