using System.Reflection;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;

namespace OneApp.Services;

/// <summary>
/// The app's publish and subscribe hub. A message goes to every subscription whose message type it
/// is (derived types included) and whose filter lets it through, in the order of subscribing,
/// through the subscription's proxy. A subscriber that throws does not stop delivery to the others;
/// the exception goes to the error handler. The last message of each type is kept for
/// SubscribeAndReplay.
/// </summary>
public class TinyMessengerHub : ITinyMessengerHub
{
    private readonly object _subscriptionsPadlock = new object();
    private readonly List<SubscriptionItem> _subscriptions = new List<SubscriptionItem>();
    private readonly Dictionary<Type, ITinyMessage> _lastMessages = new Dictionary<Type, ITinyMessage>();
    private readonly ISubscriberErrorHandler _subscriberErrorHandler;

    public TinyMessengerHub() : this(new DefaultSubscriberErrorHandler())
    {
    }

    public TinyMessengerHub(ISubscriberErrorHandler subscriberErrorHandler)
    {
        _subscriberErrorHandler = subscriberErrorHandler ?? throw new ArgumentNullException(nameof(subscriberErrorHandler));
    }

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, _ => true, true, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken SubscribeAndReplay<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
    {
        var token = Subscribe(deliveryAction);
        List<ITinyMessage> earlierMessages;
        ITinyMessageSubscription subscription;
        lock (_subscriptionsPadlock)
        {
            earlierMessages = _lastMessages.Values.Where(message => message is TMessage).ToList();
            subscription = _subscriptions.First(item => item.Subscription.SubscriptionToken == token).Subscription;
        }

        foreach (var message in earlierMessages)
        {
            Deliver(message, new SubscriptionItem(DefaultTinyMessageProxy.Instance, subscription));
        }

        return token;
    }

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, _ => true, true, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, _ => true, useStrongReferences, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, _ => true, useStrongReferences, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, messageFilter, true, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, messageFilter, true, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, messageFilter, useStrongReferences, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => AddSubscription(deliveryAction, messageFilter, useStrongReferences, proxy);

    public void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken)
    {
        if (subscriptionToken == null)
        {
            throw new ArgumentNullException(nameof(subscriptionToken));
        }

        lock (_subscriptionsPadlock)
        {
            _subscriptions.RemoveAll(item => item.Subscription.SubscriptionToken == subscriptionToken);
        }
    }

    public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        List<SubscriptionItem> subscriptions;
        lock (_subscriptionsPadlock)
        {
            _lastMessages[message.GetType()] = message;
            _subscriptions.RemoveAll(item => item.Subscription is IWeakSubscription weak && !weak.IsAlive);
            subscriptions = _subscriptions.Where(item => item.Subscription.ShouldAttemptDelivery(message)).ToList();
        }

        foreach (var item in subscriptions)
        {
            Deliver(message, item);
        }
    }

    public void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage
    {
        PublishAsync(message, null);
    }

    public void PublishAsync<TMessage>(TMessage message, AsyncCallback callback) where TMessage : class, ITinyMessage
    {
        Task task = Task.Run(() => Publish(message));
        if (callback != null)
        {
            task.ContinueWith(completed => callback(completed), TaskScheduler.Default);
        }
    }

    private void Deliver(ITinyMessage message, SubscriptionItem item)
    {
        try
        {
            item.Proxy.Deliver(message, item.Subscription);
        }
        catch (Exception exception)
        {
            _subscriberErrorHandler.Handle(message, exception);
        }
    }

    private TinyMessageSubscriptionToken AddSubscription<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
    {
        if (deliveryAction == null)
        {
            throw new ArgumentNullException(nameof(deliveryAction));
        }
        if (messageFilter == null)
        {
            throw new ArgumentNullException(nameof(messageFilter));
        }
        if (proxy == null)
        {
            throw new ArgumentNullException(nameof(proxy));
        }

        var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
        ITinyMessageSubscription subscription = useStrongReferences || deliveryAction.Target == null
            ? new StrongSubscription<TMessage>(token, deliveryAction, messageFilter)
            : new WeakSubscription<TMessage>(token, deliveryAction, messageFilter);

        lock (_subscriptionsPadlock)
        {
            _subscriptions.Add(new SubscriptionItem(proxy, subscription));
        }

        return token;
    }

    private sealed record SubscriptionItem(ITinyMessageProxy Proxy, ITinyMessageSubscription Subscription);

    private interface IWeakSubscription
    {
        bool IsAlive { get; }
    }

    private sealed class StrongSubscription<TMessage> : ITinyMessageSubscription where TMessage : class, ITinyMessage
    {
        private readonly Action<TMessage> _deliveryAction;
        private readonly Func<TMessage, bool> _messageFilter;

        public StrongSubscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
        {
            SubscriptionToken = token;
            _deliveryAction = deliveryAction;
            _messageFilter = messageFilter;
        }

        public TinyMessageSubscriptionToken SubscriptionToken { get; }

        public bool ShouldAttemptDelivery(ITinyMessage message) => message is TMessage typed && _messageFilter(typed);

        public void Deliver(ITinyMessage message)
        {
            if (message is TMessage typed)
            {
                _deliveryAction(typed);
            }
        }
    }

    /// <summary>
    /// Holds the subscriber (the delivery action's target) weakly: once nothing else holds it, the
    /// subscription ends.
    /// </summary>
    private sealed class WeakSubscription<TMessage> : ITinyMessageSubscription, IWeakSubscription where TMessage : class, ITinyMessage
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Func<TMessage, bool> _messageFilter;

        public WeakSubscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
        {
            SubscriptionToken = token;
            _target = new WeakReference(deliveryAction.Target);
            _method = deliveryAction.Method;
            _messageFilter = messageFilter;
        }

        public TinyMessageSubscriptionToken SubscriptionToken { get; }

        public bool IsAlive => _target.IsAlive;

        public bool ShouldAttemptDelivery(ITinyMessage message) => IsAlive && message is TMessage typed && _messageFilter(typed);

        public void Deliver(ITinyMessage message)
        {
            object target = _target.Target;
            if (target != null && message is TMessage typed)
            {
                ((Action<TMessage>)_method.CreateDelegate(typeof(Action<TMessage>), target))(typed);
            }
        }
    }
}
