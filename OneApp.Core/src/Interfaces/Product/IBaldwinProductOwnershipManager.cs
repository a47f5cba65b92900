using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Controls the communication to the Baldwin product for checks of product ownership and authentication
    /// </summary>
    public interface IBaldwinProductOwnershipManager
    {
        /// <summary>
        /// Raised when the product rejects a request as unauthorized.
        /// </summary>
        event EventHandler UnauthorizedEvent;

        /// <summary>
        /// Key that the cloud knows for this product (for matching)
        /// Null if key not generated for this product on the cloud
        /// </summary>
        public uint? CloudOwnershipKey { get; }

        /// <summary>
        /// Ownership key as a string, next to the numeric CloudOwnershipKey.
        /// </summary>
        public string OwnershipKey { get; }

        /// <summary>
        /// Set when the product lacks proof of ownership for the current user.
        /// </summary>
        public bool IsMissingProofOfOwnership { get; set; }

        /// <summary>
        /// Gates whether ownership checks may run at all.
        /// </summary>
        public bool AreCheckingAllowed { get; set; }

        /// <summary>
        /// True while an ownership check is running, so a second check can be held back.
        /// </summary>
        public bool IsCheckingForOwnership { get; set; }

        /// <summary>
        /// Retrieve key from product - Used for authenticated ownership
        /// </summary>
        Task<uint?> GetAuthKeyAsync();

        /// <summary>
        /// Check if current device (UserInfo) has ownership for product
        /// </summary>
        Task<bool> CheckIfUserHasOwnershipForProductAsync();

        /// <summary>
        /// Store a key in product - Used for authenticated ownership or if not able to generate new key
        /// </summary>
        Task<bool> SetAuthKeyAsync(uint key);

        /// <summary>
        /// Generates a new random key.
        /// </summary>
        uint? GenerateNewKeyForAuthenticatedOwnership();

        /// <summary>
        /// Updates the cloud with a new product ownership key
        /// </summary>
        /// <param name="keyToUpdate">Key that should overwrite the existing one on the cloud</param>
        Task<bool> UpdateOwnershipKeyToCloudAsync(uint keyToUpdate);

        /// <summary>
        /// Retrieves key from the cloud for the product - Used for authenticated ownership
        /// (One or more keys can exist for one unique device)
        /// </summary>
        /// <returns>Key that will be used for matching, or null if none was found</returns>
        Task<uint?> DoesOwnershipKeyExistInCloudAsync();

        /// <summary>
        /// Writes the new key to the product and returns the ProductInfo updated to match it.
        /// </summary>
        Task<ProductInfo> UpdateKeyOnProductAndLocallyAsync(uint newKey, ProductInfo productInfo);
    }
}
