/*
 * Supplies fixed labels and header texts for three tabs on a tab-view demo page.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsTabViewsViewModel : ContentArchetypeViewModel
{
    public FormsTabViewsViewModel()
    {
        PageTitle = "Tab views";
    }
    public string Tab1 => "Tab 1";
    public string Tab2 => "Tab 2";
    public string Tab3 => "Tab 3";
    public string Tab1HeaderText => "Tab 1 header text";
    public string Tab2HeaderText => "Tab 2 header text";
    public string Tab3HeaderText => "Tab 3 header text";
}
