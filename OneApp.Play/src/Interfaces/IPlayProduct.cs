/*
 * Play product contract adding proof-of-ownership and hardware-UI managers to the portable
 * product, plus re-initialization after proof-of-ownership reconfiguration.
 */
using OneApp.Core.Interfaces;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Play.Interfaces;

public interface IPlayProduct : IPortableProduct, IProduct
{
    IPlayProofOfOwnershipManager ProofOfOwnership { get; }

    IPlayHardwareUIManager HardwareUI { get; }

    Task<bool> InitializeAfterPOOReconfigurationAsync();
}
