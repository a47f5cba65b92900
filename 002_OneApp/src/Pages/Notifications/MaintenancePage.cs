using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Notifications;

namespace OneApp.Pages.Notifications;

/// <summary>
/// Maintenance notice; layout and content come from the archetype and page model.
/// </summary>
public class MaintenancePage : FixedArchetype
{
    public MaintenancePage(MaintenancePageModel model) : base(model)
    {
    }
}
