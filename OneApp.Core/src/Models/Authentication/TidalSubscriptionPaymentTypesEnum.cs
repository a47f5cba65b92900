/*
 * Payment types of a Tidal subscription, with Unknown as the default zero value.
 */
namespace OneApp.Core.Models.Authentication;

public enum TidalSubscriptionPaymentTypesEnum
{
  Unknown,
  NONE,
  ADYEN_CREDIT_CARD,
  PARENT
}
