using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media;

/// <summary>
/// CategoryHeaderViewModel is used as a header for categories in the application.
/// It contains a title and a button that can be used to display more content in the category.
/// </summary>
public class MediaCategoryHeaderViewModel : ControlViewModelBase
{
    public MediaCategoryHeaderViewModel(string title)
    {
        Title = title;

        SubtitleLabelVM = new();
        // The "see all" button starts hidden; categories that offer more content must show it
        // themselves.
        SeeAllButtonVM = new()
        {
            IsVisible = false
        };
    }

    public string Title { get; }

    public LabelViewModel SubtitleLabelVM { get; }

    public ButtonViewModel SeeAllButtonVM { get; }
}
