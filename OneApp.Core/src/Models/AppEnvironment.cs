/*
 * App environments; Pre, Release and UAT continue the numbering at 3, 4 and 5.
 */
namespace OneApp.Core.Models;

public enum AppEnvironment
{
  Develop = 0,
  Integration = 1,
  Live = 2,
  Pre,
  Release,
  UAT
}
