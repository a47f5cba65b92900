/*
 * Tag chip with a title, an optional icon and a style; tapping it toggles its label between the
 * title and an alternate text when one is given.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.Media;

public class TagViewModel : ControlViewModelBase
{
    public TagViewModel(string title, FontImageEnum iconImageType = FontImageEnum.None, TagStyleTypesEnum tagStyle = TagStyleTypesEnum.Default, string clickedTagText = "")
    {
        Title = title;
        IconImageType = iconImageType;
        TagStyle = tagStyle;
        ClickedTagText = clickedTagText;
        LabelVM = new LabelViewModel(true) { Text = title };
        TagTappedCommand = new RelayCommand(OnTagTapped);
    }

    public RelayCommand TagTappedCommand { get; }

    /// <summary>
    /// FontImageEnum.None means the tag has no icon.
    /// </summary>
    public bool HasIconImage => IconImageType != FontImageEnum.None;

    public FontImageEnum IconImageType { get; }

    public LabelViewModel LabelVM { get; }

    public string ClickedTagText { get; }

    public string Title { get; }

    public TagStyleTypesEnum TagStyle { get; }

    private void OnTagTapped()
    {
        // With Title "A" and ClickedTagText "B", successive taps show B, A, B; with the default
        // empty text, taps do nothing.
        if (!string.IsNullOrEmpty(ClickedTagText))
            LabelVM.Text = LabelVM.Text == Title ? ClickedTagText : Title;
    }
}
