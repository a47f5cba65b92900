/*
 * Data-free message type; Sender has no setter, so it stays null.
 */
using OneApp.Core.Models.Messaging;

namespace OneApp.Sources.Deezer.Models.Message;

public class DeezerAuthenticationFailedMessage : ITinyMessage
{
    public object Sender { get; }
}
