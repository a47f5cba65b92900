/*
 * Tidal subscription status; Subscribed is an alias of Active.
 */
namespace OneApp.Core.Models.Authentication;

public enum TidalSubscriptionStatusEnum
{
  Unknown,
  Active,
  Subscribed = Active
}
