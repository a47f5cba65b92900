using OneApp.Core.Interfaces;
using System;

namespace OneApp.Core.Events;

/// <summary>
/// Raised for a Syrotec product on the account that was found while not in pairing mode.
/// </summary>
public class SyrotecPairingModeEventArgs : EventArgs
{
    public SyrotecPairingModeEventArgs(IProduct? product, bool notInPairingMode)
    {
        Product = product;
        NotInPairingMode = notInPairingMode;
    }

    public IProduct? Product { get; }

    public bool NotInPairingMode { get; }
}
