using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Notifications;

namespace OneApp.Pages.Notifications;

/// <summary>
/// Notification centre; layout and content come from the archetype and page model.
/// </summary>
public class NotificationCenterPage : FixedArchetype
{
    public NotificationCenterPage(NotificationCenterPageModel model) : base(model)
    {
    }
}
