using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// Signals lock screen has been enabled/disabled
/// </summary>
public class LockScreenEnabledOrDisabledMessage : ITinyMessage
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="enabled">Lockscreen has been enabled (true) or not (false)</param>
    public LockScreenEnabledOrDisabledMessage(bool enabled)
    {
        // Sender is never assigned here, so it stays null.
        Enabled = enabled;
    }

    /// <summary>
    /// Message sender
    /// </summary>
    public object Sender { get; }

    /// <summary>
    /// Lockscreen has been enabled (true) or not (false)
    /// </summary>
    public bool Enabled { get; }
}
