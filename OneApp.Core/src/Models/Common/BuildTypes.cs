/*
 * Build types; DEBUG is an alias of Debug and differs from it only in case.
 */
namespace OneApp.Core.Models.Common;

public enum BuildTypes
{
  Debug,
  Nightly,
  Preview,
  Weekly,
  Feature,
  Live,
  LiveInChina,
  Dev,
  Development,
  QA,
  Quality,
  RCDev,
  RCProduction,
  SnArc,
  SnBeam,
  TFVQA,
  DEBUG = Debug
}
