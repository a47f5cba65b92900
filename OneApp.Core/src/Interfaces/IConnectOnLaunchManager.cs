/*
 * Starts periodic product connection, which can be paused in the background, and signals when a
 * Syrotec product on the account is not in pairing mode.
 */
using OneApp.Core.Events;
using OneApp.Core.Models.Navigation;
using OneApp.Core.Platform.Service;
using System;

namespace OneApp.Core.Interfaces;

public interface IConnectOnLaunchManager
{
    event EventHandler<SyrotecPairingModeEventArgs> SyrotecProductOnAccountButNotInPairingMode;

    bool PauseConnectInTheBackground { get; set; }
    void StartPeriodicProductConnection();
}
