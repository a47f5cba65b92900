using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Notifications;

namespace OneApp.Pages.Notifications;

/// <summary>
/// One notification; image and text come from the archetype and page model.
/// </summary>
public class NotificationDetailPage : ImageTextArchetype
{
    public NotificationDetailPage(NotificationDetailPageModel model) : base(model, true)
    {
    }
}
