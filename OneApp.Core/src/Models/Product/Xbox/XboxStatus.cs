namespace OneApp.Core.Models.Product.Xbox;

/// <summary>
/// XBox status.
/// </summary>
public class XboxStatus(XboxConnectStatus connectStatus, XboxPairStatus pairStatus)
{

    /// <summary>
    /// Connect status.
    /// </summary>
    public XboxConnectStatus ConnectStatus { get; } = connectStatus;

    /// <summary>
    /// Pair status.
    /// </summary>
    public XboxPairStatus PairStatus { get; }  = pairStatus;

    /// <summary>
    /// Gives a short one-line form, for example "XboxStatus (Connected, Paired)".
    /// </summary>
    public override string ToString() => $"XboxStatus ({ConnectStatus}, {PairStatus})";

}
