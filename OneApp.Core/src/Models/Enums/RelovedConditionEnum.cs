/*
 * Condition grades Mint, Excellent and Good, with Unknown last at value 3.
 */
namespace OneApp.Core.Models.Enums;

public enum RelovedConditionEnum
{
  Mint,
  Excellent,
  Good,
  Unknown
}
