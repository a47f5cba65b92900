/*
 * Feeds fixed sample strings to a text-styles demo page. A BodyTextViewModel filled in the
 * constructor with body and meta text sits next to plain string properties for headlines, section
 * headers and bullet lists.
 */
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsTextsViewModel : ContentArchetypeViewModel
{
    public FormsTextsViewModel()
    {
        PageTitle = "Texts";
        // Created once here. Its Text and MetaText are set right after construction and are not
        // changed again in this class.
        BodyTextVM = new BodyTextViewModel();
        BodyTextVM.Text = "Body text. end.";
        BodyTextVM.MetaText = "Meta text. end.";
    }

    public BodyTextViewModel BodyTextVM { get; }
    public string Headline => "Headline";
    public string HeadlineLowSpacing => "Headline low spacing";
    public string BodyText => "This is a body text that sits below a headline with a infomative description";
    public string BodyMetaText => "This is a meta text that sits below a body text";
    public string SectionHeaderText => "Section title";
    public string SectionHeaderSubtitleText => "Section header";
    public FontImageEnum SectionHeaderImage => FontImageEnum.ArrowRight;
    public string ActionDescription => "This is a description text that sits below a group of action cells";
    /// <summary>
    /// One string with newline separators, producing four bullet lines. Each line except the last
    /// ends with a trailing space before the break.
    /// </summary>
    public string BulletText => "• Item 1 \n" +
                                "• Item 2 \n" +
                                "• Item 3 \n" +
                                "• Item 4";
    public string HeaderBulletList => "Headline bullet";
    public string SubHeaderBulletList => "Meta text";
}
