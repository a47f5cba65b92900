/*
 * Connects the Firebase push plugin to the app. Construction subscribes to token-refresh, received
 * and action events, and InitializeAsync registers and stores the current device token in session
 * storage. Received and tapped notifications both go through ParseActionPayload, and
 * PushNotificationFactory then builds a pending intent that also depends on whether the user is
 * signed in. A received notification is shown with that intent through PushNotificationBuilder,
 * while a tapped one sends the intent at once. Each handler catches and logs its own exceptions,
 * so a bad payload does not escape into the plugin.
 */
using OneApp.Logging;
using System.Text.Json;

using Android.App;
using Android.Content;

using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Storage;
using OneApp.Platforms.Android.Builders;
using OneApp.Platforms.Android.Helpers;

using Plugin.FirebasePushNotifications;
using Plugin.FirebasePushNotifications.Model;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;

namespace OneApp.Managers;

public class AndroidPushNotificationService : IAndroidPushNotificationService
{
    /// <summary>
    /// Public payload keys: "action" and "parameters" are read from the notification data by
    /// ParseActionPayload.
    /// </summary>
    public const string IntentKeyAction = "action";
    public const string IntentKeyParameters = "parameters";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AndroidPushNotificationService");

    /// <summary>
    /// Required payload keys; "id" is declared but not read in this class.
    /// </summary>
    private const string Title = "title";
    private const string Body = "body";
    private const string Id = "id";

    private readonly IFirebasePushNotification _firebasePushNotification;
    private readonly ISessionStorage _sessionStorage;
    private readonly IAuthenticationManager _authenticationManager;
    /// <summary>
    /// One builder instance is reused for every notification shown.
    /// </summary>
    private readonly PushNotificationBuilder _pushNotificationBuilder = new();

    public AndroidPushNotificationService(
        IFirebasePushNotification firebasePushNotification,
        ISessionStorage sessionStorage,
        IAuthenticationManager authenticationManager)
    {
        _firebasePushNotification = firebasePushNotification;
        _sessionStorage = sessionStorage;
        _authenticationManager = authenticationManager;
        // Subscribing here means events can arrive before InitializeAsync has registered or stored
        // a token.
        SetupEventHandlers();
    }

    public async Task InitializeAsync()
    {
        try
        {
            // A failed registration is caught below and logged, leaving any stored token
            // unchanged.
            await _firebasePushNotification.RegisterForPushNotificationsAsync();

            var token = _firebasePushNotification.Token;
            // A null or empty token is not stored; a later TokenRefreshed event stores the new
            // one.
            if (!string.IsNullOrEmpty(token))
            {
                _sessionStorage.SetDeviceToken(token);
                _logger.Info("Push notification service initialized with token");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to initialize push notification service");
        }
    }

    private void SetupEventHandlers()
    {
        _firebasePushNotification.TokenRefreshed += OnTokenRefreshed;
        _firebasePushNotification.NotificationReceived += OnNotificationReceived;
        _firebasePushNotification.NotificationAction += OnNotificationAction;
    }

    private void RemoveEventHandlers()
    {
        _firebasePushNotification.TokenRefreshed -= OnTokenRefreshed;
        _firebasePushNotification.NotificationReceived -= OnNotificationReceived;
        _firebasePushNotification.NotificationAction -= OnNotificationAction;
    }

    private void OnTokenRefreshed(object sender, FirebasePushNotificationTokenEventArgs e)
    {
        try
        {
            _sessionStorage.SetDeviceToken(e.Token);
            _logger.Info("Refreshed push notification token");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error handling token refresh");
        }
    }

    private void OnNotificationReceived(object sender, FirebasePushNotificationDataEventArgs e)
    {
        try
        {
            _logger.Info($"Notification received: {e.Data}");

            var pushNotificationAction = ParseActionPayload(e.Data);
            if (pushNotificationAction is not null)
            {
                var isUserSignedIn = _authenticationManager.IsSignedIn();
                // Falls back to the application context when no activity is current, for example
                // while the app is in the background.
                var context = Platform.CurrentActivity ?? Android.App.Application.Context;
                var pendingIntent = PushNotificationFactory.CreatePushNotificationIntent(context, pushNotificationAction, isUserSignedIn);
                _pushNotificationBuilder.ShowNotification(context, pushNotificationAction.Title, pushNotificationAction.Body, pendingIntent);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error handling notification received");
        }
    }

    private void OnNotificationAction(object sender, FirebasePushNotificationActionEventArgs e)
    {
        try
        {
            // A tapped notification performs its action by sending the intent built from the same
            // payload.
            var context = Platform.CurrentActivity ?? Android.App.Application.Context;
            var pushNotificationAction = ParseActionPayload(e.Data);
            if (pushNotificationAction is not null)
            {
                var isUserSignedIn = _authenticationManager.IsSignedIn();
                var pendingIntent = PushNotificationFactory.CreatePushNotificationIntent(context, pushNotificationAction, isUserSignedIn);
                // Sending immediately performs the notification's action, where the received
                // handler only attaches it to a shown notification.
                pendingIntent.Send();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error handling notification action");
        }
    }

    private PushNotificationAction ParseActionPayload(IDictionary<string, object> data)
    {
        if (data is not null)
        {
            try
            {
                // Title and body must both be present as keys; action and parameters are optional
                // and stay null when missing.
                bool hasTitle = data.TryGetValue(Title, out var title);
                bool hasBody = data.TryGetValue(Body, out var body);
                data.TryGetValue(IntentKeyAction, out var action);
                data.TryGetValue(IntentKeyParameters, out var parameters);
                if (hasTitle && hasBody)
                {
                    string? resolvedTitle = title?.ToString();
                    string? resolvedBody = body?.ToString();
                    string? resolvedAction = action?.ToString();
                    string? resolvedParameters = parameters?.ToString();
                    // A key that is present but whose value is empty or null also gives no action.
                    if (!string.IsNullOrEmpty(resolvedTitle) && !string.IsNullOrEmpty(resolvedBody))
                    {
                        // Parameters must be a JSON array of strings: "[\"a\",\"b\"]" gives two
                        // values, and a missing entry gives null. Malformed JSON throws, is caught
                        // below, and the method returns null.
                        var values = resolvedParameters is not null ? JsonSerializer.Deserialize<List<string>>(resolvedParameters) : null;
                        return new PushNotificationAction(resolvedTitle, resolvedBody, resolvedAction, values);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Error when parsing push notification payload {data}");
            }
        }

        // A bad or incomplete payload gives no action, so callers show no notification.
        return null;
    }
}
