/*
 * Contract that tells whether the app runs on a real device.
 */
namespace OneApp.Core.Interfaces.Services;

public interface IDeviceService
{
  bool IsRealDevice { get; }
}
