/*
 * Decides whether the app runs on physical Android hardware by testing the android.os.Build brand,
 * device, fingerprint, hardware, model, manufacturer and product strings for known emulator
 * markers.
 */
using System;
using Android.OS;
using OneApp.Core.Interfaces.Services;

namespace OneApp.Services
{
    public class DeviceService : IDeviceService
    {
        public bool IsRealDevice
        {
            get
            {
                // Because && binds tighter than ||, the first test needs both Brand and Device to
                // start with generic, while every other test marks an emulator on its own. The
                // whole result is negated: Hardware containing ranchu yields false, and a device
                // matching no marker yields true. All the comparisons are case-sensitive.
                return !(Build.Brand.StartsWith("generic") && Build.Device.StartsWith("generic")
                                                           || Build.Fingerprint.StartsWith("generic")
                                                           || Build.Fingerprint.StartsWith("unknown")
                                                           || Build.Hardware.Contains("goldfish")
                                                           || Build.Hardware.Contains("ranchu")
                                                           || Build.Model.Contains("google_sdk")
                                                           || Build.Model.Contains("Emulator")
                                                           || Build.Model.Contains("Android SDK built for x86")
                                                           || Build.Manufacturer.Contains("Genymotion")
                                                           || Build.Product.Contains("sdk_google")
                                                           || Build.Product.Contains("google_sdk")
                                                           || Build.Product.Contains("sdk")
                                                           || Build.Product.Contains("sdk_x86")
                                                           || Build.Product.Contains("vbox86p")
                                                           || Build.Product.Contains("emulator")
                                                           || Build.Product.Contains("simulator"));
            }
        }
    }
}
