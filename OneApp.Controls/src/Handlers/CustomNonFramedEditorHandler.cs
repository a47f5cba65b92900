using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of the app's editors (registered for every Editor): the platform editor drawn without its frame.
/// </summary>
public class CustomNonFramedEditorHandler : EditorHandler
{
}
