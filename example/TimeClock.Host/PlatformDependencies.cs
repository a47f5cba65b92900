// Host stand-ins for the phone's DependencyService implementations the time-clock app asks for:
// a toast (printed) and the location permission (the "user" grants it when asked).
using System;
using OneApp.Common;
using OneApp.Interfaces.Platform;

namespace TimeClock.Host
{
    public class ToastMessage : IToast
    {
        public static string LastMessage { get; private set; }

        public void ShowMessage(string message, bool isShort = false)
        {
            LastMessage = message;
            Console.WriteLine($"[toast] {message}");
        }
    }

    public class LocationPermission : ILocationPermission
    {
        public static PlatformServices.LocationPermissionStatuses Status { get; set; } = PlatformServices.LocationPermissionStatuses.NotDetermined;

        public void RequestPermission()
        {
            Status = PlatformServices.LocationPermissionStatuses.Allowed;
        }

        public PlatformServices.LocationPermissionStatuses GetPermissionStatus()
        {
            return Status;
        }
    }
}
