/*
 * Immutable flag saying whether a join request succeeded, paired with that request's Guid.
 */
using System;

namespace OneApp.Core.Models.Product.Multiroom;

public class MultiroomJoinRequestResult
{
    public MultiroomJoinRequestResult(bool result, Guid requestId)
    {
        Result = result;
        RequestId = requestId;
    }

    public Guid RequestId { get; }

    public bool Result { get; }
}
