namespace OneApp.Core.Models.TeleMore;

/// <summary>
/// A media item of the TeleMore service; the app names the type but reads none of its members.
/// </summary>
public class PfuMediaItem
{
}
