namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// Where a room compensation run stands and, when it failed, why.
/// </summary>
public struct RoomCompensationInfo
{
    public RoomCompensationState State { get; set; }

    /// <summary>
    /// Null while no error is reported.
    /// </summary>
    public RoomCompensationErrorState? Error { get; set; }

    public override string ToString() => $"State={State} Error={Error}";
}
