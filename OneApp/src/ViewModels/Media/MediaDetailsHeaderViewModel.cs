/*
 * Gathers the view models that make up a media details header: image, title, description, tags,
 * action buttons and an initials view. All of them are created once in the constructor, and the
 * initials view starts hidden.
 */
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.ViewModels.Media;
public class MediaDetailsHeaderViewModel : ControlViewModelBase
{
    public MediaDetailsHeaderViewModel()
    {
        ImageVM = new MediaImageViewModel();
        TitleVM = new LabelViewModel();
        DescriptionVM = new LabelViewModel();
        TagsVM = new TagsViewModel();
        MediaButtonContainerVM = new MediaActionButtonContainerViewModel();
        InitialsVM = new InitialsViewModel()
        {
            IsVisible = false
        };
    }

    public InitialsViewModel InitialsVM { get; }
    public MediaImageViewModel ImageVM { get; }
    public LabelViewModel TitleVM { get; }
    public LabelViewModel DescriptionVM { get; }
    public TagsViewModel TagsVM { get; }
    public MediaActionButtonContainerViewModel MediaButtonContainerVM { get; }
}
