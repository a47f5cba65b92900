/*
 * Adds no members of its own; ImageTextArchetype builds the page from the given view model, with a
 * fixed true flag.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Bluetooth;

namespace OneApp.Pages.ProductSetup.Bluetooth;

internal class PreInAppPairingPage : ImageTextArchetype
{
    public PreInAppPairingPage(PreInAppPairingViewModel model) : base(model, true)
    {
    }
}
