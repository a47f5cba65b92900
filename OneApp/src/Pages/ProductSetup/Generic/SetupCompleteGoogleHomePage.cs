/*
 * Page with no logic of its own; the constructor forwards its view model and a scroll flag, which
 * defaults to true, to ImageTextArchetype.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;

namespace OneApp.Pages.ProductSetup.Generic;

public class SetupCompleteGoogleHomePage : ImageTextArchetype
{
    public SetupCompleteGoogleHomePage(SetupCompleteGoogleHomeViewModel pageModel, bool isScrollable = true)
        : base(pageModel, isScrollable)
    {

    }
}
