/*
 * Contract that exposes the app's version and build, the device's identity, OS and model, the app
 * environment, and one string that sums these up.
 */
using OneApp.Core.Models;

namespace OneApp.Core.Interfaces.Providers;

public interface IDeviceInfoProvider
{
  string VersionNumber { get; }

  string BuildVersionNumber { get; }

  string Release { get; }

  string DeviceId { get; }

  string AppTypeNumber { get; }

  string OS { get; }

  string OSVersion { get; }

  string Manufacturer { get; }

  string Model { get; }

  string Name { get; }

  Version Version { get; }

  AppEnvironment Environment { get; }

  string GetDeviceInfoAsString();
}
