using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities.App;

namespace OneApp.Managers;

/// <summary>
/// The app's state for those who only read it: foreground or background as the app's lifecycle
/// sets it (ApplicationStateHandler), and whether someone, and whether a demo account, is signed
/// in, as the sign-in and sign-out messages tell.
/// </summary>
public class ApplicationEvents : IApplicationEvents
{
    public ApplicationEvents(ITinyMessengerHub tinyMessengerHub)
    {
        tinyMessengerHub.Subscribe<SignedInMessage>(OnSignedIn);
        tinyMessengerHub.Subscribe<SignedOutMessage>(OnSignedOut);
        ApplicationStateHandler.ApplicationStateChanged += OnApplicationStateChanged;
    }

    public event EventHandler<ApplicationEventArgs> StateChanged;

    public bool IsInBackground => ApplicationStateHandler.ApplicationState == ApplicationState.IsInBackground;

    public bool IsSignedIn { get; private set; }

    public bool IsSignedIntoDemoAccount { get; private set; }

    private void OnSignedIn(SignedInMessage message)
    {
        IsSignedIn = true;
        IsSignedIntoDemoAccount = message.Email?.IsDemoAccountEmail() == true;
    }

    private void OnSignedOut(SignedOutMessage message)
    {
        IsSignedIn = false;
        IsSignedIntoDemoAccount = false;
    }

    private void OnApplicationStateChanged(object sender, EventArgs e)
    {
        StateChanged?.Invoke(this, new ApplicationEventArgs(IsInBackground));
    }
}
