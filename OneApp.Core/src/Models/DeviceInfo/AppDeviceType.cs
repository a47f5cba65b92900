/*
 * Device form factors; MobilePhone is an alias of Phone and Tablet is an alias of Pad.
 */
namespace OneApp.Core.Models.DeviceInfo;

public enum AppDeviceType
{
  Pad,
  Phone,
  MobilePhone = Phone,
  Tablet = Pad
}
