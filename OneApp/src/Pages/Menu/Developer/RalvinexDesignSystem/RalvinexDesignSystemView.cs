/*
 * The entry page for the design system section. The class is internal, and like the other list
 * pages here it leaves its content and behaviour to ListArchetype and to the view model passed to
 * the base constructor.
 */
using Microsoft.Maui.Layouts;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Displays;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Spacers;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.Styles;
using OneApp.Utilities.Constants;
using OneApp.Controls.Views.Displays;
using OneApp.Navigation;
using OneApp.Translations.Constants;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

class RalvinexDesignSystemView : ListArchetype
{
    public RalvinexDesignSystemView(RalvinexDesignSystemViewModel viewModel) : base(viewModel)
    {
    }
}
