/*
 * Only ties the page type to its page model; UpdatingImageContentArchetypeBase supplies everything
 * the page shows and does.
 */
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class ZenithSoftwareUpdatePage : UpdatingImageContentArchetypeBase
{
    public ZenithSoftwareUpdatePage(ZenithSoftwareUpdatePageViewModel pageModel) : base(pageModel)
    {
    }
    
}
