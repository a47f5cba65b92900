using OneApp.Core.Models.Messaging;

namespace OneApp.Sources.Dlna.Utilities;

/// <summary>
/// A refresh signal that carries no data; Sender is always null.
/// </summary>
public class RefreshDlnaServersMessage() : ITinyMessage
{
    public object? Sender { get; }
}
