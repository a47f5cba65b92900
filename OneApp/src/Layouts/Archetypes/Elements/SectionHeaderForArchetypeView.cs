/*
 * A section header whose subtitle, title and visibility bind to the context's SubTitle, Title and
 * GotGroupName, so headers without a group name stay hidden.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Text;

namespace OneApp.Layouts.Archetypes.Elements;

public class SectionHeaderForArchetypeView : SectionHeaderView
{
    public SectionHeaderForArchetypeView()
    {
        SetBinding(SubTitleProperty, new Binding("SubTitle"));
        SetBinding(TitleProperty, new Binding("Title"));
        SetBinding(IsVisibleProperty, new Binding("GotGroupName"));
    }
}
