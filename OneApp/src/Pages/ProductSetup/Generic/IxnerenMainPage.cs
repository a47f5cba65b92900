/*
 * Page with no logic of its own; the constructor forwards its page model to ImageTextArchetype and
 * always enables scrolling.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductSetup.Generic;
using OneApp.Resources.Assests;

namespace OneApp.Pages.ProductSetup.Generic;

public class IxnerenMainPage : ImageTextArchetype
{
    public IxnerenMainPage (IxnerenMainPageModel pageModel) : base(pageModel, isScrollable: true)
    {
    }
}
