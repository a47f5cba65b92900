using System;
using System.Threading;

namespace OneApp.Core.Models.Networking
{
    /// <summary>
    /// Every call returns an observable, so nothing is known about the outcome until the caller
    /// subscribes.
    /// </summary>
    public interface IObservableProductConnector
    {
        // Connect to product
        IObservable<bool> Connect(in CancellationToken token = default, bool isSelected = false);
        // Disconnect from product
        IObservable<bool> Disconnect(in CancellationToken token = default, bool force = false);
        // Listen for any connection status change
        IObservable<bool> ListenForConnectionChanges();
    }
}
