namespace OneApp.Core.Models.DeviceInfo;

/// <summary>
/// The mobile platform.
/// </summary>
public enum PlatformType
{
  Android,
  iOS
}
