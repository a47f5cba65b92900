/*
 * Wraps the user repository and platform services for account and session tasks: login, logout,
 * reauthentication, registration check, user settings, location permission and wiping local data.
 * Login and Reauthenticate send the same device description read from IPlatformServices. Login,
 * logout and local deletion keep the logger's user ID in step with the session. Most methods turn
 * repository APIException into UserException; IsUserRegistered and Reauthenticate also map other
 * failures to a generic unknown-error message, while RequestLocationPermission logs every failure
 * without rethrowing.
 */
using System;
using System.Threading.Tasks;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using OneApp.Resources;

namespace OneApp.Services
{

    public class UserService : BaseService
    {
        public readonly IPlatformServices platformServices;
        private readonly IUserRepository userRepository;
        public UserService(IPlatformServices platformService, IUserRepository userRepository)
        {
            this.platformServices = platformService;
            this.userRepository = userRepository;
        }

        public async Task Login(string CustomerAlias, string LoginID, string Password)
        {
            try 
            {
                var loginModel = new LoginRequestModel();
                loginModel.CustomerAlias = CustomerAlias;
                loginModel.LoginID = LoginID;
                loginModel.Password = Password;
                loginModel.MobileAppUserDeviceInfo = new MobileAppUserDeviceInfoModel();
                loginModel.MobileAppUserDeviceInfo.AppVersion = platformServices.CurrentVersion;
                loginModel.MobileAppUserDeviceInfo.DeviceID = await platformServices.GetDeviceID();
                loginModel.MobileAppUserDeviceInfo.DeviceIdioms = platformServices.Idiom;
                loginModel.MobileAppUserDeviceInfo.DeviceManufacturer = platformServices.Manufacturer;
                loginModel.MobileAppUserDeviceInfo.DeviceModel = platformServices.Model;
                loginModel.MobileAppUserDeviceInfo.DeviceOSVersion = platformServices.VersionString;
                loginModel.MobileAppUserDeviceInfo.Platform = platformServices.Platform;
                // The value returned by the repository login becomes the logger's user ID, so
                // later log entries are tied to this user.
                Logger.SetUserID(await userRepository.Login(loginModel));
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }

        public bool IsUserRegistered()
        {
            try
            {
                // Any failure, API ones included, is logged and reported as the generic unknown
                // error rather than with its own message.
                return userRepository.IsUserRegistered();
            }
            catch(Exception ex)
            {
                Logger.AddErrorLog(ex);
                throw new UserException(GlobalResource.Error_Unknown);
            }
        }

        public async Task RequestLocationPermission()
        {
            try
            {
                var userSettings = await userRepository.GetUserSettingsAsync();
                // Settings are fetched before asking, and the permission prompt is skipped when
                // geolocation is off; any failure, including the settings call, is logged and not
                // rethrown.
                if (!userSettings.RequestGeolocation)
                    return;
                platformServices.RequestPermission();
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
            }
        }

        public async Task<UserSettingsResponse> GetUsertSettingsAsync()
        {
            try
            {
                return await userRepository.GetUserSettingsAsync();
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }

        public async Task Logout()
        {
            try
            {
                var logoutRequestModel = new LogoutRequestModel();
                logoutRequestModel.DeviceID = await platformServices.GetDeviceID();
                await userRepository.Logout(logoutRequestModel);
                // The logger's user ID is cleared only after the server logout succeeds; on an
                // APIException it keeps the old ID.
                Logger.SetUserID(string.Empty);

            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }

        public async Task Reauthenticate(string password)
        {
            try
            {

                var reauthenticateRequestModel = new ReauthenticateRequestModel();
                reauthenticateRequestModel.Password = password;
                reauthenticateRequestModel.MobileAppUserDeviceInfo = new MobileAppUserDeviceInfoModel();
                reauthenticateRequestModel.MobileAppUserDeviceInfo.AppVersion = platformServices.CurrentVersion;
                reauthenticateRequestModel.MobileAppUserDeviceInfo.DeviceID = await platformServices.GetDeviceID();
                reauthenticateRequestModel.MobileAppUserDeviceInfo.DeviceIdioms = platformServices.Idiom;
                reauthenticateRequestModel.MobileAppUserDeviceInfo.DeviceManufacturer = platformServices.Manufacturer;
                reauthenticateRequestModel.MobileAppUserDeviceInfo.DeviceModel = platformServices.Model;
                reauthenticateRequestModel.MobileAppUserDeviceInfo.DeviceOSVersion = platformServices.VersionString;
                reauthenticateRequestModel.MobileAppUserDeviceInfo.Platform = platformServices.Platform;

                await userRepository.Reauthenticate(reauthenticateRequestModel);
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
            catch(UserException userEx)
            {
                // A UserException raised inside the try block is logged and rethrown unchanged,
                // because it is caught here before the general handler could replace its message.
                // The UserException thrown by the APIException handler above is not caught by
                // these sibling clauses, so it is not logged.
                Logger.AddErrorLog(userEx);
                throw;
            }
            catch (Exception ex)
            {
                // Anything else is logged and reported with the generic unknown-error text.
                Logger.AddErrorLog(ex);
                throw new UserException(GlobalResource.Error_Unknown);
            }
        }

        public void DeleteUserDataFromMobile()
        {
            try
            {
                // Local data is removed before the logger's user ID is cleared; if deletion fails,
                // the ID stays set.
                userRepository.DeleteUserData();
                Logger.SetUserID(string.Empty);
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }
    }
}
