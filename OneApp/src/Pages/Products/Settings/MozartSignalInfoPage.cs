/*
 * Puts a body text view, built from the page model's BodyTextVM, into the header of the list page.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;

namespace OneApp.Pages.Products.Settings;

public class MozartSignalInfoPage : ListArchetype
{
    public MozartSignalInfoPage(MozartSignalInfoPageModel model) : base(model)
    {
        var body = new BodyTextView(model.BodyTextVM);
        AddToHeader(body);
    }
}
