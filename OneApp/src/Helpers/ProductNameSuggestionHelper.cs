/*
 * Builds rename suggestions for a product from its type's display and short names, the account
 * owner's first and last names, its current name if it was renamed, and a fixed name when a
 * classics adapter is connected. Names already used by the account's products are removed, so the
 * list offers only unused names. With no product info, contact info or known product type, the
 * list is empty.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Product;

namespace OneApp.Helpers
{
    /// <summary>
    /// Helper class used to create the product name suggestions
    /// </summary>
    public class ProductNameSuggestionHelper
    {
        private readonly Lazy<IAccountManager> _accountManager;

        public ProductNameSuggestionHelper(Lazy<IAccountManager> accountManager)
        {
            _accountManager = accountManager;
        }

        /// <summary>
        /// The account manager is resolved on first access, not in the constructor.
        /// </summary>
        private IAccountManager AccountManager => _accountManager.Value;

        /// <summary>
        /// Get the product name suggestion
        /// </summary>
        public List<string> GetSuggestionList(ProductInfo productInfo, bool isClassicsAdapterConnected = false)
        {
            if (productInfo != null)
            {
                var productType = Application.Factories.ProductTypeFactory.GetByProductInfo(productInfo);

                ContactInfo contactInfo = AccountManager.GetAccount().ContactInfo;

                if (contactInfo != null && productType != null)
                {
                    var firstNameSugg = !string.IsNullOrEmpty(contactInfo.FirstName) ?
                        $"{contactInfo.FirstName}'s {productType.ShortName}" : string.Empty;
                    var lastNameSugg = !string.IsNullOrEmpty(contactInfo.LastName) ?
                        $"{contactInfo.LastName}'s {productType.ShortName}" : string.Empty;
                    // The last option uses initials: first name Anna, last name Berg and short
                    // name X give "AB's X", next to "Anna's X" and "Berg's X".
                    var fullNameSugg = !string.IsNullOrEmpty(contactInfo.FirstName) && !string.IsNullOrEmpty(contactInfo.LastName) ?
                        $"{contactInfo.FirstName.Substring(0, 1)}{contactInfo.LastName.Substring(0, 1)}'s {productType.ShortName}" : string.Empty;

                    var isRenamed = productInfo.FriendlyName != productType.DisplayName;
                    var suggestions = new List<string>
                    {
                        productType.DisplayName,
                        firstNameSugg,
                        lastNameSugg,
                        fullNameSugg
                    };

                    // Each insert at index 0 pushes earlier entries down, so the adapter name,
                    // when added, comes first and the renamed name second.
                    if (isRenamed)
                    {
                        suggestions.Insert(0, productInfo.FriendlyName);
                    }

                    if (isClassicsAdapterConnected)
                    {
                        suggestions.Insert(0, "Beosystem 9000c");
                    }

                    var allNames = AccountManager.GetProducts().Select(p => p.FriendlyName).ToList();

                    // Empty suggestions from missing names are dropped here. Except compares names
                    // with the default case-sensitive string comparer.
                    return suggestions.Where(s => !string.IsNullOrWhiteSpace(s))
                        .Except(allNames)
                        .Distinct()
                        .ToList();
                }
            }

            return new List<string>();
        }
    }
}
