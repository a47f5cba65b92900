/*
 * Starts listening to the characteristic when OnPropertyChanged gets its first handler and stops
 * once the last handler is removed. It counts handlers under a lock and reports itself as
 * supported for every configuration.
 */
using OneApp.Core.Models.Product.Capability;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Services;

public abstract class SimpleProperty<TValue>(Func<Task<ICharacteristic>> characteristicTask)
    : ByteArrayProperty<TValue, TValue>(characteristicTask, new PortableAudioCapabilities())
{
    private readonly Lock _lock = new();
    /// <summary>
    /// Number of handlers currently attached; the lock guards every change to it.
    /// </summary>
    private int _subscriptionCount;

    public override event EventHandler<TValue> OnPropertyChanged
    {
        add
        {
            base.OnPropertyChanged += value;
            AddSubscription();
        }
        remove
        {
            base.OnPropertyChanged -= value;
            RemoveSubscription();
        }
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return true;
    }

    private void AddSubscription()
    {
        using var scope = _lock.EnterScope();

        if (_subscriptionCount == 0)
        {
            // Start and stop run in the background without being awaited, so a handler can be
            // attached before listening has actually begun.
            _ = BackgroundTask.RunNonBlocking(StartListeningToCharacteristicEventsAsync());
        }

        _subscriptionCount++;
    }

    private void RemoveSubscription()
    {
        using var scope = _lock.EnterScope();

        // Extra removals are ignored, so the count never goes below zero and stop is never
        // requested twice.
        if (_subscriptionCount == 0)
        {
            return;
        }

        _subscriptionCount--;

        if (_subscriptionCount == 0)
        {
            _ = BackgroundTask.RunNonBlocking(StopListeningToCharacteristicEventsAsync());
        }
    }
}
