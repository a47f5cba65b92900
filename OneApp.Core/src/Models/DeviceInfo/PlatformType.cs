/*
 * Platforms; IOS and Ios are aliases of iOS and differ from it only in case.
 */
namespace OneApp.Core.Models.DeviceInfo;

public enum PlatformType
{
  Android,
  iOS,
  Mac,
  Mobile,
  Mozart,
  TV,
  Tablet,
  IOS = iOS,
  Ios = iOS
}
