using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of the app's entries (registered for every Entry): the platform entry drawn without its frame.
/// </summary>
public class CustomNonFramedEntryHandler : EntryHandler
{
}
