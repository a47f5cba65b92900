using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of <see cref="OneApp.Controls.Views.Labels.H2Label"/>.
/// </summary>
public class H2LabelHandler : LabelHandler
{
}
