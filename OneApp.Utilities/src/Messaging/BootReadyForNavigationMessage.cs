using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// Signals that the boot process is ready to start movingto main page once completed
/// </summary>
public class BootReadyForNavigationMessage : ITinyMessage
{
    /// <summary>
    /// The sender of this message
    /// </summary>
    public object Sender { get; }
}
