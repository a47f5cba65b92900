using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// The version headline over the release notes. The notes arrive as HTML (converted from Markdown
/// by the view model), so the label renders them as HTML.
/// </summary>
public class SoftwareReleaseNotesView : VerticalStackLayout
{
    public SoftwareReleaseNotesView(SoftwareReleaseNotesViewModel viewModel)
    {
        BindingContext = viewModel;
        Spacing = 8;

        Children.Add(new VersionLabelView(viewModel.VersionLabelVM));

        var content = new B11Label { TextType = TextType.Html, MaxLines = 0 };
        content.AttachViewModel(viewModel.ReleaseContentVM);
        Children.Add(content);
    }
}
