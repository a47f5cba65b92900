/*
 * Account data and operations: the current account, its options and products, contact info, email
 * verification, acceptance of terms and marketing permission, and adding or removing paired
 * devices. Local caches of products and options are pushed, updated or filled from the cloud, and
 * listeners learn of product list and account changes through two events. It also covers
 * impersonator sign-in, sign-out and access revocation, and checks whether a product already
 * belongs to another account.
 */
using OneApp.Core.Events;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Product;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Managers;

/// <summary>
/// Account Manager Interface
/// Manages account related resources.
/// </summary>
public interface IAccountManager
{
    event EventHandler OnProductListUpdated;
    event EventHandler<EventArg<Account>> OnAccountChanged;

    bool IsDeezerConfigured { get; }
    bool IsTuneInConfigured { get; }
    bool IsDlnaConfigured { get; }
    bool IsLocalMusicConfigured { get; }

    /// <summary>
    /// A product can be checked either by its ProductInfo or by its serial alone.
    /// </summary>
    Task<bool> ExistsOnAnotherAccountAsync(ProductInfo product);
    Task<bool> ExistsOnAnotherAccountAsync(string serial);

    Task SignInAsImpersonatorAsync(Impersonator impersonator);
    Task LogOutAsImpersonatorAsync(bool revokeCode);
    Task RevokeImpersonatorAccessAsync(string pinCode);

    Account GetAccount();
    AccountOptions GetAccountOptions();

    IEnumerable<ProductInfo> GetProducts();

    /// <summary>
    /// Salutations and genders come back as lists of enum-to-string pairs.
    /// </summary>
    List<KeyValuePair<OneApp.Core.Models.Enums.SalutationEnum, string>> GetSalutations();
    List<KeyValuePair<OneApp.Core.Models.Enums.GenderEnum, string>> GetGender();

    void ClearAccount();

    Task<ProductInfo> AddPairedDeviceAsync(ProductInfo product);

    Task<bool> RemovePairedDeviceAsync(ProductInfo product, string reason = "");

    Task PushProductCacheAsync();
    Task UpdateAccountOptionsCacheAsync(AccountOptions accountOptions);

    Task InitializeCachesFromCloud();

    Task PrepareInitialDataAsync();

    Task UpdateContactInfoAsync(ContactInfo contactInfo);
    Task<bool> ResendVerificationEmailAsync();
    Task<bool> CancelEmailVerificationAsync();
    Task<bool> HasVerifiedEmailAsync(bool forceUpdate = false);
    Task<string> HasUnconfirmedEmailAsync();
    Task<bool> HasUpdatedTermsAsync();
    Task<bool> AcceptUpdatedTermsAsync();
    Task<bool> HasAcceptedMarketingPermissionAsync();

    Task<UserInfo> GetUserAsync();

    Task AcceptMarketingPermissionAsync();

    Task UpdateProductsLocallyAsync(List<ProductInfo> list, bool shouldUpdateOrder = false);

    Task UpdateProductLocallyAsync(ProductInfo productInfo);
    Task RunCheckStatusAsync();

    /// <summary>
    /// Returns a tuple giving whether the change succeeded and whether caches are reset as a
    /// result.
    /// </summary>
    Task<(bool success, bool isResetCaches)> ChangeEmailAsync(string email);
}
