/*
 * Xbox pairing states 0 to 6; PairingFailed aliases Failed, and NotPaired aliases Unpaired.
 */
namespace OneApp.Core.Models.Product.Xbox;

public enum XboxPairStatus
{
    Paired,
    Pairing,
    Failed,
    Unpaired,
    AlreadyPaired,
    Connecting,
    Unknown,
    PairingFailed = Failed,
    NotPaired = Unpaired
}
