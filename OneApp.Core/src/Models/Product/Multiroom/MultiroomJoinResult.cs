/*
 * Immutable join status for a request id; Error is null unless the constructor is given one.
 */
using System;

namespace OneApp.Core.Models.Product.Multiroom;

public class MultiroomJoinResult
{
    public MultiroomJoinResult(MultiroomJoinStatus status, Guid requestId, MultiroomJoinError? error = null)
    {
        Error = error;
        Status = status;
        RequestId = requestId;
    }

    public MultiroomJoinError? Error { get; }

    public MultiroomJoinStatus Status { get; }

    public Guid RequestId { get; }
}
