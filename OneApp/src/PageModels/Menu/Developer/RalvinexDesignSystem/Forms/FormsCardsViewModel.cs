/*
 * Content archetype page titled "Cards" that exposes four constant captions: a plain card, a card
 * with a centre image, a disabled card and a card with longer text.
 */
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsCardsViewModel : ContentArchetypeViewModel
{
    public FormsCardsViewModel()
    {
        PageTitle = "Cards";
    }

    public string CardText => "This is a card";
    public string CardCenterImageText => "This is a card with center image";
    public string CardDisabledText => "This is a card disabled";
    public string CardLongText => "This is a card with longer text than usually. end.";
}
