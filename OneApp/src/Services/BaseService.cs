/*
 * Turns REST API failures into user-facing messages and gets the device's location through an
 * IPlatformServices instance. A location request first reads the permission status: Restricted
 * throws at once, and any other status that is not Allowed on Android shows a rationale alert
 * before continuing. It then asks for a location with the given accuracy and timeout, logs how
 * long that took, and rejects readings that are missing, lack an accuracy, or come from a mock
 * provider on Android. Permission and disabled-feature exceptions are logged and rethrown as
 * UserException with localized text, so callers only need to show the message.
 */
using System;
using System.Collections.Generic;
using OneApp.RestService;
using System.Threading.Tasks;
using System.Net;
using System.Diagnostics;
using Xamarin.Forms;
using OneApp.Resources;
using Xamarin.Essentials;
using OneApp.Common;
using OneApp.Interfaces.Platform;

namespace OneApp.Services
{
    public class BaseService
    {
        protected string GetExceptionMessage(APIException aex)
        {
            // OK and Forbidden show the first server error message as it stands. Every other
            // status code maps to one of three generic localized strings.
            switch (aex.HttpStatusCode)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.Forbidden:
                    return aex.ErrorMessages[0].Message;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.InternalServerError:
                    return GlobalResource.Error_ServiceInternalException;
                case HttpStatusCode.RequestTimeout:
                case HttpStatusCode.ServiceUnavailable:
                    return GlobalResource.Error_TryAgain;
                default:
                    return GlobalResource.Error_Unknown;
            }
        }

        public async Task<PlatformServices.LocationDetails> GetDeviceLocationAsync(IPlatformServices platformServices)
        {
            // Uses best accuracy and a 30-second timeout.
            return await GetDeviceLocationAsync(platformServices, GeolocationAccuracy.Best, 30);
        }

        public async Task<PlatformServices.LocationDetails> GetDeviceLocationAsync(IPlatformServices platformServices, GeolocationAccuracy desiredAccuracy, int requestTimeoutSecs)
        {
            try
            {
                PlatformServices.LocationPermissionStatuses locationPermissionStatuses = platformServices.GetPermissionStatus();

                // Only Restricted stops here. Every other status goes on to the location request,
                // after the Android rationale alert where it applies.
                await EnsureValidPermission(platformServices, locationPermissionStatuses);

                // For example, requestTimeoutSecs of 30 becomes TimeSpan.FromSeconds(30), which is
                // 30 s.
                GeolocationRequest geoLocationRequest = new GeolocationRequest(desiredAccuracy, TimeSpan.FromSeconds(requestTimeoutSecs));

                // The stopwatch covers only the location call, not the permission check or the
                // alert.
                Stopwatch timer = new Stopwatch();
                timer.Start();

                Location deviceLocation = await platformServices.GetGeoLocationAsync(geoLocationRequest);

                timer.Stop();
                // The timing is logged before validation, so readings that are rejected later are
                // still timed.
                Logger.TrackEvent("UA:LocationRequest",
                                  new Dictionary<string, string>() { { "Timing", timer.ElapsedMilliseconds.ToString() } });

                EnsureValidLocation(deviceLocation);

                // Accuracy.Value cannot throw here, because EnsureValidLocation has already
                // rejected a null Accuracy.
                return new PlatformServices.LocationDetails()
                {
                    Latitude = deviceLocation.Latitude,
                    Longitude = deviceLocation.Longitude,
                    Accuracy = deviceLocation.Accuracy.Value
                };
            }
            catch (PermissionException deviceEx)
            {
                // Each of these two exceptions is logged with its message and then replaced by a
                // UserException. Other exceptions, including the UserExceptions thrown by the
                // checks, propagate unchanged.
                Logger.TrackEvent("Ex:Location",
                    new Dictionary<string, string>() { { "Reason", deviceEx.Message } });
                throw new UserException(GlobalResource.LocationPermissionDenied);
            }
            catch (FeatureNotEnabledException deviceEx)
            {
                Logger.TrackEvent("Ex:Location",
                    new Dictionary<string, string>() { { "Reason", deviceEx.Message } });
                throw new UserException(GlobalResource.LocationFeatureDisabled);
            }
        }
        private void EnsureValidLocation(Location location)
        {
            // A null location or a null Accuracy both give the same "data unavailable" error.
            if (location == null || location.Accuracy == null)
            {
                throw new UserException(GlobalResource.LocationDataUnavailable);
            }

            // The mock-provider check applies only on Android, so mocked readings pass on other
            // platforms.
            if (location.IsFromMockProvider && Device.RuntimePlatform == Device.Android)
            {
                throw new UserException(GlobalResource.LocationMocked);
            }


        }

        private async Task EnsureValidPermission(IPlatformServices platformServices, 
            PlatformServices.LocationPermissionStatuses locationPermissionStatuses)
        {            
            // On platforms other than Android, a status that is neither Restricted nor Allowed
            // passes through with no action.
            if (locationPermissionStatuses == PlatformServices.LocationPermissionStatuses.Restricted)
            {
                throw new UserException(GlobalResource.LocationPermissionRestricted);
            }
            else if (locationPermissionStatuses != PlatformServices.LocationPermissionStatuses.Allowed && Device.RuntimePlatform == Device.Android)
            {
                //shows rationale for Android
                await ShowAndroidLocationPermissionRationaleAsync(platformServices);
            }
        }

        private async Task ShowAndroidLocationPermissionRationaleAsync(IPlatformServices platformServices)
        {
            // The alert is awaited, so the location request starts only after this task completes.
            await platformServices.PlatformAlertAsync(GlobalResource.LocationPermission_Title,
                 GlobalResource.LocationPermission_Message, GlobalResource.LocationPermission_Ok);
        }
    }
}
