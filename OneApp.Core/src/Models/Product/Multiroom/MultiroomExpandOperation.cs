/*
 * Records one multiroom expand request, either adding a follower to a leader or removing it. It
 * can later judge whether the products' multiroom state shows that the request took effect.
 * Equality looks at the action only, so two operations with different products but the same action
 * are equal. GetFailureNotificationMessage builds an alert for a failed operation, and
 * CheckIsSucceeded reads the leader and follower state and logs the outcome.
 */
using System;
using System.Linq;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Core.Models.Product.Multiroom;

public class MultiroomExpandOperation : IEquatable<MultiroomExpandOperation>
{
    /// <summary>
    /// Shared instance with no leader or follower, for the no-operation case.
    /// </summary>
    public static MultiroomExpandOperation None = new MultiroomExpandOperation(MultiroomExpandAction.None);

    public MultiroomExpandOperation(MultiroomExpandAction action, IProduct leader = null, IProduct follower = null)
    {
        Action = action;
        Leader = leader;
        Follower = follower;
    }

    public MultiroomExpandAction Action { get; }

    public IProduct Leader { get; }

    public IProduct Follower { get; }

    public bool IsNone => Action == MultiroomExpandAction.None;

    public bool Equals(MultiroomExpandOperation other)
    {
        // A null other gives false, because Action is then compared with a null nullable value.
        return Action.Equals(other?.Action);
    }

    public override string ToString()
    {
        return $"{Action} {Leader} {Follower}";
    }

    public NotificationMessage GetFailureNotificationMessage()
    {
        // Returns null for None in spite of the non-nullable return type, so callers must handle
        // that case.
        if (Action == MultiroomExpandAction.None)
            return null!;

        return new NotificationMessage(
            Action == MultiroomExpandAction.ExpandToProduct ? FeatureResources.BnrExpandFailed : FeatureResources.BnrExpandRemoveFailed,
            NotificationType.Alert,
            cooldownDuration: CooldownDuration.TenSecondsInSec);
    }

    public bool? CheckIsSucceeded(ILogger logger)
    {
        // Returns null when either product is missing or the action is None, meaning success
        // cannot be judged.
        if (Leader is not null && Follower is { } followerToCheck && !IsNone)
        {
            bool isSucceeded = false;
            // For expand, success means the follower now reports being a follower. For removal, it
            // means the leader's follower list no longer contains it. Any other action stays
            // false.
            if (Action == MultiroomExpandAction.ExpandToProduct)
            {
                isSucceeded = followerToCheck.Multiroom.IsFollower;
            }
            if (Action == MultiroomExpandAction.RemoveExpandToProduct)
            {
                isSucceeded = !Leader.Multiroom.Followers.Any(p => followerToCheck.Equals(p));
            }
            logger.Info($"Expand state check for operation {Action} with leader:{Leader} and follower:{followerToCheck} => {isSucceeded}. " +
                $"Follower status[leader={followerToCheck.Multiroom.Leader}]");
            return isSucceeded;
        }
        return null;
    }
}
