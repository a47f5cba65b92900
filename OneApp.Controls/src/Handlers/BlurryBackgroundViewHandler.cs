using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of <see cref="OneApp.Controls.AppControls.BlurryBackgroundView"/>.
/// </summary>
public class BlurryBackgroundViewHandler : ContentViewHandler
{
}
