/*
 * Keeps the signed-in user's tokens in a local SQLite UserAuth table and drives the account
 * endpoints through RestClient. Login stores a fresh row and registers this repository with
 * RestClient, which calls RenewSession when a request gets a 401. Reauthenticate replaces both
 * tokens. Logout and DeleteUserData clear the row and the client's authorization. While rows are
 * written only through AddUserAuth, the table holds at most one row, so the unfiltered SELECT and
 * UPDATE statements address that row.
 */
using System;
using System.Threading.Tasks;
using OneApp.Interfaces.Platform;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using SQLite;
using OneApp.Entities;

namespace OneApp.Repositories
{
  public class UserRepository : IUserRepository
  {
    readonly RestClient restClient;
    readonly SQLiteConnection connection;
    const string LOGIN_URL = "Account/Login";
    const string GET_USER_SETTINGS_URL = "Account/GetUserSettings";
    const string RENEW_SESSION_URL = "Account/RenewAccessToken";
    const string DELETE_USER_DATA_URL = "Account/Logout";
    const string REAUTHENTICATE_SESSION_URL = "Account/Reauthenticate";

    public UserRepository(SQLiteConnection conn, RestClient client)
    {
      connection = conn;
      restClient = client;
    }

    public bool IsUserRegistered()
    {
      // Any stored row counts as registered, whatever its token expiry values.
      var result = connection.Table<UserAuth>().Count();
      return result > 0;
    }

    private void DeleteAll()
    {
      connection.DeleteAll<UserAuth>();
    }

    /// <summary>
    /// Deleting first keeps a single row, so a new login replaces earlier credentials.
    /// </summary>
    public void AddUserAuth(UserAuth userAuth)
    {
      DeleteAll();
      connection.Insert(userAuth);
    }

    public string GetAccessToken()
    {
      return connection.ExecuteScalar<string>("SELECT AccessToken From UserAuth");
    }
    
    public string GetRefreshToken()
    {
      return connection.ExecuteScalar<string>("SELECT RefreshToken From UserAuth");
    }

    private void UpdateAccessToken(string token, long expirationTicks)
    {
      connection.Execute("UPDATE UserAuth SET AccessToken = ?, AccessTokenExpirationTicks = ?", token, expirationTicks);
    }

    private void UpdateAuthToken(ReauthenticateResponseModel reauthenticate)
    {
      connection.Execute("UPDATE UserAuth SET AccessToken = ?, AccessTokenExpirationTicks = ?, RefreshToken = ?, RefreshTokenExpirationTicks = ?", reauthenticate.AccessToken, reauthenticate.AccessTokenExpirationTicks,
      reauthenticate.RefreshToken, reauthenticate.RefreshTokenExpirationTicks);
    }

    public async Task<string> Login(LoginRequestModel loginModel)
    {
      // Sent as an auth request, so it goes out before any header exists, and a 401 goes to the
      // auth client instead of token renewal.
      var result = await restClient.PostAsync<LoginResponseModel>(LOGIN_URL, loginModel, true);
      UserAuth userAuth = new UserAuth
      {
        CustomerAlias = loginModel.CustomerAlias,
        LoginID = loginModel.LoginID,
        CreatedOn = DateTime.UtcNow,
        AccessToken = result.Data.AccessToken,
        AccessTokenExpirationTicks = result.Data.AccessTokenExpirationTicks,
        RefreshToken = result.Data.RefreshToken,
        RefreshTokenExpirationTicks = result.Data.RefreshTokenExpirationTicks
      };
      // The row must be stored before SetAuthorizationHeader, which reads the access token back
      // from the table; passing this lets RestClient call RenewSession later.
      AddUserAuth(userAuth);
      restClient.SetAuthorizationHeader(this);
      return result.Data.UserIdentifier;
    }
    

    public async Task RenewSession(string deviceID)
    {
      RenewAccessTokenRequestModel renewTokenRequest = new RenewAccessTokenRequestModel
      {
        DeviceID = deviceID,
        RefreshToken = GetRefreshToken(),
      };
      // RestClient returns null when this auth request gets a 401, and the stored token is then
      // left unchanged.
      var result = await restClient.PostAsync<RenewAccessTokenResponseModel>(RENEW_SESSION_URL, renewTokenRequest, true);
      if (result != null)
      {
        UpdateAccessToken(result.Data.AccessToken, result.Data.AccessTokenExpirationTicks);
      }
    }


    public async Task<UserSettingsResponse> GetUserSettingsAsync()
    {
      var result = await restClient.GetAsync<UserSettingsResponse>(GET_USER_SETTINGS_URL);
      return result.Data;
    }

    public async Task Logout(LogoutRequestModel logoutRequestModel)
    {
      // DeleteUserData runs only if this post completes without an exception, and the post still
      // carries the current header.
      await restClient.PostAsync<object>(DELETE_USER_DATA_URL, logoutRequestModel);
      DeleteUserData();
    }

    public void DeleteUserData()
    {
      // Removes the local row, then marks the client unauthorized and drops its header, so later
      // non-auth requests wait for a new login.
      DeleteAll();
      restClient.Unauthorize();
    }

    public async Task Reauthenticate(ReauthenticateRequestModel reauthenticateRequestModel)
    {
      // Any refresh token the caller set is overwritten with the stored one.
      reauthenticateRequestModel.RefreshToken = GetRefreshToken();
      ReauthenticateResponseModel reauthenticate = (await restClient.PostAsync<ReauthenticateResponseModel>(REAUTHENTICATE_SESSION_URL, reauthenticateRequestModel, true)).Data;
      // All four token fields are saved before the header is rebuilt from the stored access token.
      UpdateAuthToken(reauthenticate);
      restClient.ResetAuthorizationHeader();
    }
  }
}
