/*
 * Design-system demo page that passes its view model to the content archetype, also makes it the
 * binding context, and sets Content to the empty StackLayout returned by CreateContent.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Resources.Styles;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsCardsView : ContentArchetype
{
    public FormsCardsView(FormsCardsViewModel model)
        : base(model)
    {
        BindingContext = model;
        Content = CreateContent();
    }

    private View CreateContent()
    {
        return new StackLayout();
    }
}
