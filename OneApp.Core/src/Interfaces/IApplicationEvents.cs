/*
 * Exposes app state changes as an event, along with the current background state and sign-in
 * flags, including demo-account sign-in.
 */
using OneApp.Core.Events;
using System;

namespace OneApp.Core.Interfaces;

public interface IApplicationEvents
{
    event EventHandler<ApplicationEventArgs> StateChanged;
    bool IsInBackground { get; }
    bool IsSignedIn { get; }
    bool IsSignedIntoDemoAccount { get; }
}
