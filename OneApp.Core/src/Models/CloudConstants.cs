/*
 * String constants for digital power link roles (standalone, primary, secondary) and channels
 * (left, right, all).
 */
namespace OneApp.Core.Models;

public static class CloudConstants
{
  public static class DigitalPowerLink
  {
    public const string StandaloneRole = "Standalone";

    public const string PrimaryRole = "Primary";

    public const string SecondaryRole = "Secondary";

    public const string LeftChannel = "Left";

    public const string RightChannel = "Right";

    public const string AllChannels = "All";
  }
}
