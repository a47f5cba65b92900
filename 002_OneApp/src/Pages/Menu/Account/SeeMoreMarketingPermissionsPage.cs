using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;

namespace OneApp.Pages.Menu.Account;

/// <summary>
/// Marketing permissions explained; layout and content come from the archetype and page model.
/// </summary>
public class SeeMoreMarketingPermissionsPage : ContentArchetype
{
    public SeeMoreMarketingPermissionsPage(SeeMoreMarketingPermissionsPageModel model) : base(model)
    {
    }
}
