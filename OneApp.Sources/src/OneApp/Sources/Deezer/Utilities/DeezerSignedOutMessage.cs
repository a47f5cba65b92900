using OneApp.Core.Models.Messaging;

namespace OneApp.Sources.Deezer.Utilities;

/// <summary>
/// A message sent after the user signs out of Deezer; Sender is never assigned.
/// </summary>
public class DeezerSignedOutMessage : ITinyMessage
{
    public object Sender { get; }
}
