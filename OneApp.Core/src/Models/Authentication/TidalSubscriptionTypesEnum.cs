/*
 * Tidal subscription types, with Unknown as the default zero value.
 */
namespace OneApp.Core.Models.Authentication;

public enum TidalSubscriptionTypesEnum
{
  Unknown,
  Intro,
  PREMIUM,
  PREMIUM_PLUS,
  Free,
  NoActiveSubscription,
  OneAppTrial
}
