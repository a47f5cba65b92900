using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of <see cref="OneApp.Controls.AppControls.AppNotificationView"/>.
/// </summary>
public class AppNotificationViewHandler : BorderHandler
{
}
