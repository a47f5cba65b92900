/*
 * Hands ConnectToHotspotPageModel, plus a constant true, to ImageTextArchetype, which supplies all
 * layout and behaviour.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products;

namespace OneApp.Pages.Products;

public class ConnectToHotspotPage : ImageTextArchetype
{
    public ConnectToHotspotPage(ConnectToHotspotPageModel pageModel) : base(pageModel, true)
    {
    }
}
