/*
 * Highest sound quality of a Tidal subscription, with Unknown as the default zero value.
 */
namespace OneApp.Core.Models.Authentication;

public enum TidalSubscriptionHighestSoundQualitiesEnum
{
  Unknown,
  LOW,
  LOSSLESS
}
