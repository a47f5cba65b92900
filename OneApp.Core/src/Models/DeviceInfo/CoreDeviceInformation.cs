/*
 * Snapshot of the running device: platform, device type, version and the DAX3 flag. Every value is
 * set once through the constructor, and the get-only properties cannot change afterwards.
 */
using System;

namespace OneApp.Core.Models.DeviceInfo
{
    public class CoreDeviceInformation
    {
        public CoreDeviceInformation(PlatformType platformType, AppDeviceType deviceType, Version deviceVersion, bool dax3Enabled)
        {
            PlatformType = platformType;
            DeviceType = deviceType;
            DeviceVersion = deviceVersion;
            DAX3Enabled = dax3Enabled;
        }

        public PlatformType PlatformType { get; }
        public AppDeviceType DeviceType { get; }
        public Version DeviceVersion { get; }
        public bool DAX3Enabled { get; }
    }
}
