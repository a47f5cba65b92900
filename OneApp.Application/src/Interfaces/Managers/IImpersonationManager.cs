using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.Support;

namespace OneApp.Application.Interfaces.Managers;

/// <summary>
/// Support session in which someone acts inside a customer's account for a limited time.
/// </summary>
public interface IImpersonationManager
{
    /// <summary>
    /// Events tell the UI about timer, expiry and state changes so it can redraw the overlay.
    /// </summary>
    public event EventHandler ImpersonationTimerVisibilityChanged;

    public event EventHandler ImpersonationExpiryChanged;

    public event EventHandler<ImpersonationState> ImpersonationStateChanged;

    public event EventHandler CloseOverlay;

    public event EventHandler DismissTimerCountdown;

    /// <summary>
    /// The email address of the signed in customer account used in an impersonation session.
    /// </summary>
    public string CustomerEmail { get; }

    /// <summary>
    /// The name of the signed in customer account used in an impersonation session.
    /// </summary>
    public string CustomerName { get; }

    /// <summary>
    /// Converts the seconds remaining to a formatted string.
    /// </summary>
    /// <param name="timeDisplay">The display format.</param>
    /// <returns>The time remaining as a formatted string.</returns>
    public string DurationToString(TimeDisplay timeDisplay);

    /// <summary>
    /// Starts the countdown after which the session ends.
    /// </summary>
    public Task StartExpirationTimerAsync();

    /// <summary>
    /// checkForFinalization makes the end of the session also handle the summary; it may be given
    /// or left null.
    /// </summary>
    public Task LogOutAsImpersonatorAsync(bool checkForFinalization, AccountControlFinalizationSummary? summary = null);

    public void RaiseDismissTimerCountdown();

    /// <summary>
    /// Null when no summary exists.
    /// </summary>
    public AccountControlFinalizationSummary? GetFinalizationSummary();
}
