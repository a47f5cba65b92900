/*
 * Names the purpose for which account access is requested.
 */
namespace OneApp.Core.Models.Accounts;

public enum AccountAccessPurpose
{
  Installation,

  ThirdPartyIntegration,
  GiveAccess
}
