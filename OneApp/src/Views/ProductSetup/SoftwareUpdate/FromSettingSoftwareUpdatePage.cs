/*
 * Adds no members; layout and update behaviour come from UpdatingImageContentArchetypeBase, given
 * this page model.
 */
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class FromSettingSoftwareUpdatePage : UpdatingImageContentArchetypeBase
{
    public FromSettingSoftwareUpdatePage(FromSettingsSoftwareUpdatePageViewModel pageModel) : base(pageModel)
    {
    }
}
