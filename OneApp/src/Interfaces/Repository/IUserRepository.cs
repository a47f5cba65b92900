/*
 * Contract for the user's lifecycle: storing the local auth record, reading the access token,
 * login, session renewal by device ID, settings, logout, reauthentication and wiping local data.
 */
using OneApp.Entities;
using OneApp.Models;
using System.Threading.Tasks;

namespace OneApp.Interfaces.Repository
{
    public interface IUserRepository
    {
        bool IsUserRegistered();
        void AddUserAuth(UserAuth userAuth);
        string GetAccessToken();
        Task RenewSession(string deviceID);
        Task<string> Login(LoginRequestModel loginModel);
        Task<UserSettingsResponse> GetUserSettingsAsync();
        Task Logout(LogoutRequestModel logoutModel);
        Task Reauthenticate(ReauthenticateRequestModel reauthenticateRequestModel);
        void DeleteUserData();
    }
}
