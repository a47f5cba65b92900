using OneApp.Core.Models.Messaging;

namespace OneApp.Core.Interfaces.Services;

/// <summary>
/// Publish and subscribe hub for in-app messages. Each Subscribe returns a token, and that token is
/// the only way to end the subscription through Unsubscribe. The overloads differ in three choices:
/// a filter that decides whether a message is delivered, a proxy that decides how it is delivered,
/// and whether strong references keep the subscriber alive. Where strong references are not chosen,
/// a subscriber may stop getting messages once nothing else holds it, so keep the object alive for
/// as long as messages are wanted. Where they are chosen, the subscription stays until Unsubscribe
/// is called, which can keep the subscriber in memory for the life of the hub.
/// </summary>
public interface ITinyMessengerHub
{
  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with default
  ///   reference behaviour and immediate dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;

  /// <summary>
  /// As Subscribe, and the subscriber also gets earlier messages of this type again as they are
  /// replayed on subscribing.
  /// </summary>
  TinyMessageSubscriptionToken SubscribeAndReplay<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination, delivery action and using a proxy for dispatching
  ///   with default reference behaviour.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="proxy">Message proxy to use when dispatching message.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination with delivery action and specify reference behaviour with
  ///   immediate dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="useStrongReferences">Use strong references to destination and deliveryAction </param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences)
    where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with specified reference behaviour and
  ///   using a proxy for dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="useStrongReferences">Use strong references to destination and deliveryAction </param>
  /// <param name="proxy">Message proxy to use when dispatching message.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(
    Action<TMessage> deliveryAction,
    bool useStrongReferences,
    ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with default
  ///   reference behaviour, filter and immediate dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="messageFilter">Filter function.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
    where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with default
  ///   reference behaviour, filter and using a proxy for dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="messageFilter">Filter function.</param>
  /// <param name="proxy">Message proxy to use when dispatching message.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(
    Action<TMessage> deliveryAction,
    Func<TMessage, bool> messageFilter,
    ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with the specified
  ///   reference behaviour, filter and with immediate dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="messageFilter">Filter function.</param>
  /// <param name="useStrongReferences">Use strong references to destination and deliveryAction </param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(
    Action<TMessage> deliveryAction,
    Func<TMessage, bool> messageFilter,
    bool useStrongReferences) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Subscribe to a message type with the given destination and delivery action with the specified
  ///   reference behaviour, filter and using a proxy for dispatching.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="deliveryAction">Delivery action to invoke when message is delivered.</param>
  /// <param name="messageFilter">Filter function.</param>
  /// <param name="useStrongReferences">Use strong references to destination and deliveryAction </param>
  /// <param name="proxy">Message proxy to use when dispatching message.</param>
  /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
  TinyMessageSubscriptionToken Subscribe<TMessage>(
    Action<TMessage> deliveryAction,
    Func<TMessage, bool> messageFilter,
    bool useStrongReferences,
    ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Unsubscribe from a particular message type.
  /// </summary>
  /// <param name="subscriptionToken">Subscription token received from Subscribe().</param>
  void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken);

  /// <summary>
  ///   Publish a message to any subscribers.
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="message">Message instance.</param>
  void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Publish a message to any subscribers asynchronously
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="message">Message instance.</param>
  void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

  /// <summary>
  ///   Publish a message to any subscribers asynchronously
  /// </summary>
  /// <typeparam name="TMessage">Type of message.</typeparam>
  /// <param name="message">Message instance.</param>
  /// <param name="callback">Method to be invoked when asynchronous dispatch completes.</param>
  void PublishAsync<TMessage>(TMessage message, AsyncCallback callback) where TMessage : class, ITinyMessage;
}
