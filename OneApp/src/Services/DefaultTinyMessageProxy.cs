/*
 * A single shared proxy that hands each message straight to its subscription's Deliver, adding
 * nothing around it.
 */
using OneApp.Core.Models.Messaging;

namespace OneApp.Services;

public sealed class DefaultTinyMessageProxy : ITinyMessageProxy
{
    private static readonly DefaultTinyMessageProxy _Instance = new DefaultTinyMessageProxy();

    /// <summary>
    /// Private, so Instance is the only way to get one.
    /// </summary>
    private DefaultTinyMessageProxy()
    {
    }

    public static DefaultTinyMessageProxy Instance => _Instance;

    public void Deliver(ITinyMessage message, ITinyMessageSubscription subscription)
    {
        subscription.Deliver(message);
    }
}
