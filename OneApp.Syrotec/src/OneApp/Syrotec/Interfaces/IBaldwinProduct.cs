/*
 * Portable product contract that adds an ownership manager and a ContinueAfterOwnership step.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Syrotec.Interfaces
{
    public interface IBaldwinProduct : IPortableProduct
    {
        IBaldwinProductOwnershipManager Ownership { get; }

        void ContinueAfterOwnership();
    }
}
