using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// Signals that the boot process is done, and the app is ready to step out of the boot page
/// </summary>
public class BootCompletedMessage : ITinyMessage
{
    /// <summary>
    /// The sender of this message
    /// </summary>
    public object Sender { get; }
}
