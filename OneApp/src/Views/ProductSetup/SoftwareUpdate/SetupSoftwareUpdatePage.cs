/*
 * Adds nothing of its own, passing the setup page model to UpdatingImageContentArchetypeBase,
 * which provides layout and behaviour.
 */
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class SetupSoftwareUpdatePage : UpdatingImageContentArchetypeBase
{
    public SetupSoftwareUpdatePage(SetupSoftwareUpdatePageViewModel pageModel) : base(pageModel)
    {
    }
}
