/*
 * Tracks an impersonation session and ends it when its time runs out. A one-minute
 * System.Timers.Timer counts down the minutes left until the impersonator's expiration time. It
 * switches the state to a time warning at ten minutes or fewer and logs out when the count reaches
 * zero. Logging out can first divert to a finalization screen when the repository allows a report;
 * StartFinalizationSummary seeds a summary that GetFinalizationSummary hands out, and a logout
 * call that receives a summary submits it with the impersonator's pin code. Events tell listeners
 * to close overlays, show or hide the timer, refresh the expiry text and react to state changes.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Support;
using OneApp.Logging;
using OneApp.Strings;

// ReSharper disable ConditionalTernaryEqualBranch

namespace OneApp.Application.Managers;

public class ImpersonationManager(
    Lazy<IAccountManager> accountManager,
    Lazy<IAuthenticationManager> authenticationManager,
    Lazy<ITinyMessengerHub> tinyMessengerHub,
    Lazy<Cloud.IRepository> repository,
    Lazy<INavigationService> navigationService,
    Lazy<INotificationManager> notificationManager) : IImpersonationManager
{
    #region Event RaiseEvents

    public event EventHandler? CloseOverlay;

    public event EventHandler? ImpersonationTimerVisibilityChanged;

    public event EventHandler? ImpersonationExpiryChanged;

    public event EventHandler<ImpersonationState>? ImpersonationStateChanged;
    public event EventHandler? DismissTimerCountdown;

    #endregion

    #region Private Variables

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ImpersonationManager");
    /// <summary>
    /// Created by StartExpirationTimerAsync and disposed by StopExpirationTimer; it stays null
    /// until the countdown is first started.
    /// </summary>
    private System.Timers.Timer? _timer;

    /// <summary>
    /// Minutes left in the session. It is seeded from MinutesRemaining and then decremented once
    /// per tick rather than recomputed, except when DurationToString(TimeDisplay) resyncs it from
    /// the expiration time.
    /// </summary>
    private int _duration;
    private ImpersonationState _impersonationState;
    /// <summary>
    /// Summary being filled in during finalization. StartFinalizationSummary sets it and every
    /// direct logout clears it.
    /// </summary>
    private AccountControlFinalizationSummary? _summary;

    #endregion

    #region Public Properties

    public ImpersonationState ImpersonationState
    {
        get => _impersonationState;

        private set
        {
            // Raising the event only on a real change means the per-minute SetImpersonationState
            // call does not fire ImpersonationStateChanged on every tick.
            if (value != _impersonationState)
            {
                _impersonationState = value;
                RaiseImpersonationStateChanged();
            }
        }
    }

    public string CustomerEmail => AccountManager.GetAccount()?.Email ?? string.Empty;

    public string CustomerName => GetCustomerName();

    /// <summary>
    /// Whole minutes since the session was created, truncated toward zero; a session created 90.6
    /// minutes ago gives 90. An empty creation time is replaced by the current time, written and
    /// parsed in the current culture, which gives 0.
    /// </summary>
    private int SessionLength =>
        (int)(DateTime.Now - DateTime.Parse(
            string.IsNullOrEmpty(AuthenticationManager?.Impersonator?.SessionCreatedAt)
                ? DateTime.Now.ToString()
                : AuthenticationManager?.Impersonator?.SessionCreatedAt)).TotalMinutes;

    private int MinutesRemaining
    {
        get
        {
            // A missing expiration time falls back to now, so the result is 0 and
            // StartExpirationTimerAsync logs out at once. An expiry 25.7 minutes ahead gives 25,
            // because the cast truncates.
            var expiry = AuthenticationManager?.Impersonator?.ExpirationTime ?? DateTime.Now.ToString();

            return (int)(DateTime.Parse(expiry) - DateTime.Now).TotalMinutes;
        }
    }

    private IAccountManager AccountManager => accountManager.Value;
    private IAuthenticationManager AuthenticationManager => authenticationManager.Value;
    private ITinyMessengerHub TinyMessengerHub => tinyMessengerHub.Value;
    private Cloud.IRepository Repository => repository.Value;
    private INavigationService NavigationService => navigationService.Value;
    private INotificationManager NotificationManager => notificationManager.Value;

    #endregion

    #region Public Methods

    public async Task LogOutAsImpersonatorAsync(bool checkForFinalization, AccountControlFinalizationSummary? finalizationSummary)
    {
        if (checkForFinalization)
        {
            // Did the service navigate away from the app but haven't filled in the finalization report for the current customer?
            // If so, tell them they need to do that before starting the finalization screen
            var finalizationContext = await Repository.GetAccountControlFinalizationContextAsync();
            // Redirecting returns before anything is submitted or stopped. The session stays
            // active and the timer keeps running, so the logout only completes on a later call.
            if (finalizationContext?.AllowFinalizationReport == true)
            {
                _logger.Info("Impersonator is eligible for finalization, redirecting to finalization screen");
                StartFinalizationSummary(finalizationContext);
                NavigationService.NavigateToAccountTakeoverFinalization();
                return;
            }

            _logger.Info("Impersonator not eligible for finalization, proceed to logging out directly");
        }

        bool finalizationAlreadyCompleted = false;
        // The summary is sent together with the impersonator's pin code. Only a successful
        // submission shows the success notification and sets finalizationAlreadyCompleted; a
        // failed one is dropped silently and logout continues.
        if (finalizationSummary is not null)
        {
            var finalizationCode = AuthenticationManager?.Impersonator?.PinCode;
            bool finalizationSuccess = await Repository.AddAccountControlFinalizationAsync(finalizationCode, finalizationSummary);
            if (finalizationSuccess)
            {
                _logger.Info("Finalization summary submitted");
                var message = FeatureResources.AccountTakeoverSummaryViewSuccessText;
                var notification = new NotificationMessage(message, NotificationType.Information);
                NotificationManager.ShowNotification(notification);
                finalizationAlreadyCompleted = true;
            }
        }

        _summary = null;
        // Publishes the end-of-session analytics with the elapsed minutes from SessionLength,
        // before the account manager logs the impersonator out.
        TinyMessengerHub.Publish(new ImpersonationAnalyticsMessage(ImpersonationAnalyticsMessage.SessionEndStatus, 0, SessionLength));
        // The account manager receives true unless a finalization summary was just submitted
        // successfully in this call.
        await AccountManager.LogOutAsImpersonatorAsync(!finalizationAlreadyCompleted);

        // Stopping also raises the timer-visibility event and closes any overlay, even when no
        // timer was ever started.
        StopExpirationTimer();

        _logger.Info("Impersonator logged out, navigating back to main view (without a navigation history)");
        NavigationService.NavigateToMainTabNoHistory();
    }

    public string DurationToString(TimeDisplay timeDisplay)
    {
        // Recomputing from the expiration time lets the displayed value catch up with any drift in
        // the tick-based count.
        _duration = MinutesRemaining;
        return DurationToString(_duration, timeDisplay);
    }

    public async Task StartExpirationTimerAsync()
    {
        // An expired or missing expiration time logs out immediately, skipping the finalization
        // check, and no timer is created.
        if (MinutesRemaining <= 0)
        {
            await LogOutAsImpersonatorAsync(false, null);
        }
        else
        {
            _timer = new System.Timers.Timer();
            // 60000 ms is one minute, so each Elapsed event removes exactly one minute from
            // _duration.
            _timer.Interval = 60000;
            _timer.Elapsed += OnTimedEvent;
            _duration = MinutesRemaining;
            _timer.Enabled = true;

            // Setting the state and raising both events right away lets listeners show the timer
            // now instead of after the first tick.
            SetImpersonationState();
            RaiseImpersonationTimerVisibilityChanged();
            RaiseImpersonationExpiryChanged();
        }
    }

    public void RaiseDismissTimerCountdown()
    {
        Dismiss();
        // Closes the overlay before telling listeners that the countdown was dismissed.
        DismissTimerCountdown?.Invoke(this, null);
    }

    public void StartFinalizationSummary(AccountControlFinalizationContext context)
    {
        // Replaces any earlier summary with a fresh one that has an empty product list and blank
        // installer fields; only the two emails and the partner id are copied from the context.
        _summary = new AccountControlFinalizationSummary
        {
            CustomerServiceEvent = new CustomerServiceEvent
            {
                Products = new List<CustomerServiceEventProduct>(),
                InstallerComment = string.Empty,
                InstallerReference = string.Empty
            },
            ServiceUserEmail = context.CustomerServiceEventContext.ServiceUserEmail,
            CustomerEmail = context.CustomerServiceEventContext.CustomerEmail,
            PartnerId = context.CustomerServiceEventContext.PartnerId,
        };
    }

    public AccountControlFinalizationSummary? GetFinalizationSummary()
    {
        return _summary;
    }

    #endregion

    #region Private Methods

    private void StopExpirationTimer()
    {
        if (_timer is not null)
        {
            _timer.Stop();
            _timer.Elapsed -= OnTimedEvent;
            _timer.Enabled = false;
            _timer.Dispose();
        }

        RaiseImpersonationTimerVisibilityChanged();
        Dismiss();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the events raised here, and
    /// any logout it triggers, do not run on the UI thread. Starting at 12 minutes, two ticks reach
    /// 10, which switches to TimeWarning, and the tick that reaches 0 logs out.
    /// </summary>
    private async void OnTimedEvent(object? sender, ElapsedEventArgs e)
    {
        _duration--;

        SetImpersonationState();

        RaiseImpersonationExpiryChanged();

        if (_duration <= 0)
        {
            await LogOutAsImpersonatorAsync(false, null);
        }
    }

    private void SetImpersonationState()
    {
        // The threshold is inclusive: 10 minutes gives TimeWarning and 11 gives Default.
        ImpersonationState = _duration <= 10 ? ImpersonationState.TimeWarning : ImpersonationState.Default;
    }

    private void RaiseImpersonationTimerVisibilityChanged()
    {
        ImpersonationTimerVisibilityChanged?.Invoke(this, null);
    }

    private void RaiseImpersonationExpiryChanged()
    {
        ImpersonationExpiryChanged?.Invoke(this, null);
    }

    private void RaiseImpersonationStateChanged()
    {
        ImpersonationStateChanged?.Invoke(this, ImpersonationState);
    }

    private void Dismiss()
    {
        CloseOverlay?.Invoke(this, null);
    }

    /// <summary>
    /// Splits minutes into whole hours and the remainder, so 125 becomes 2 hours and 5 minutes.
    /// Long picks a resource by singular or plural for each part, Short chooses by hours only, and
    /// Minimal by whether there are any hours. When no branch matches, the result is an empty
    /// string.
    /// </summary>
    private string DurationToString(int duration, TimeDisplay timeDisplay)
    {
        // ReSharper disable once TooWideLocalVariableScope
        int hours, minutes;
        hours = duration / 60;
        minutes = duration % 60;
        string currentTimeDisplay = string.Empty;

        switch (timeDisplay)
        {
            case TimeDisplay.Long:
                // For example, 150 minutes (2, 30) uses the both-plural text, 61 minutes (1, 1)
                // uses ImpersonationTimeDisplayLong, and 45 minutes (0, 45) uses the minutes-only
                // text.
                if (hours > 1 && minutes != 1)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayLongBothPlural, hours,
                        minutes);
                }
                else if (hours > 1 && minutes == 1)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayLongHourPlural, hours,
                        minutes);
                }
                else if (hours == 1 && minutes != 1)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayLongMinutePlural,
                        hours,
                        minutes);
                }
                else if (hours == 1 && minutes == 1)
                {
                    currentTimeDisplay =
                        string.Format(FeatureResources.ImpersonationTimeDisplayLong, hours, minutes);
                }
                else if (hours == 0 && minutes != 1)
                {
                    currentTimeDisplay =
                        string.Format(FeatureResources.ImpersonationTimeDisplayMinutesLong, minutes);
                }
                else if (hours == 0 && minutes == 1)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayMinuteLong, hours,
                        minutes);
                }

                break;
            case TimeDisplay.Short:
                if (hours > 1)
                {
                    currentTimeDisplay =
                        string.Format(FeatureResources.ImpersonationTimeDisplayShortHourPlural, hours, minutes);
                }
                else if (hours == 1)
                {
                    currentTimeDisplay =
                        string.Format(FeatureResources.ImpersonationTimeDisplayShort, hours, minutes);
                }
                else if (hours == 0)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayMinuteShort, minutes);
                }

                break;
            case TimeDisplay.Minimal:
                if (hours > 0)
                {
                    currentTimeDisplay = string.Format(FeatureResources.ImpersonationTimeDisplayMinimal, hours, minutes);
                }
                else
                {
                    currentTimeDisplay =
                        string.Format(FeatureResources.ImpersonationTimeDisplayMinuteMinimal, minutes);
                }

                break;
        }

        return currentTimeDisplay;
    }

    /// <summary>
    /// Get customer information from the account
    /// </summary>
    /// <returns>The customer name</returns>
    private string GetCustomerName()
    {
        var customerInfo = AccountManager.GetAccount()?.ContactInfo;
        // Null-conditional parts concatenate as empty strings and Trim drops the spare space, so
        // with no account or no contact info the name is an empty string.
        string name = customerInfo?.FirstName + " " + customerInfo?.LastName;
        return name.Trim();
    }

    #endregion
}
