/*
 * Bit flags that can be combined; All sets the four single feature bits, 1+2+4+8 = 15.
 */
namespace OneApp.Core.Models;

[Flags]
public enum AppCenterFeatures
{
  None = 0,
  Crashes = 1,
  Updates = 1 << 1,
  Feedback = 1 << 2,
  Metrics = 1 << 3,
  All = Crashes | Updates | Feedback | Metrics
}
