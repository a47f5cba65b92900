/*
 * Brand protection states, with Unknown as the default zero value.
 */
namespace OneApp.Core.Models;

public enum BrandProtectionEnum
{
  Unknown,
  Theft,
  NonAuthentic,
  BrandExclusiveBrandProtected,
  LateTelveroAccount,
  ReadWriteBrandProtected,
  Warranty
}
