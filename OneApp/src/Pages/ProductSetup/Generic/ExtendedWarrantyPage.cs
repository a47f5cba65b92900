/*
 * Page that shows a single body text, bound to the page model, as the archetype's content below
 * its image.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;

namespace OneApp.Pages.ProductSetup.Generic;

public class ExtendedWarrantyPage : ImageContentArchetype
{
    private readonly ExtendedWarrantyViewModel _pageModel;
    private BodyTextView _body = new BodyTextView();

    public ExtendedWarrantyPage(ExtendedWarrantyViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        SetupBody();
    }

    private void SetupBody()
    {
        // The body view is the whole Container, so no layout wraps it.
        _body.SetBinding(BodyTextView.TextProperty, nameof(_pageModel.BodyText));
        Container = _body;
    }
}
