/*
 * Contracts for a subscription identified by a token that filters and delivers messages, and for a
 * handler of exceptions raised during delivery.
 */
using System;

namespace OneApp.Core.Models.Messaging
{
    // Interface for a messaging subscription
    public interface ITinyMessageSubscription
    {
        TinyMessageSubscriptionToken SubscriptionToken { get; }
        bool ShouldAttemptDelivery(ITinyMessage message);
        void Deliver(ITinyMessage message);
    }
    public interface ISubscriberErrorHandler
    {
        void Handle(ITinyMessage message, Exception exception);
    }
}
