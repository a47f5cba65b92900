/*
 * Wraps one shared HttpClient as a process-wide singleton that sends JSON to the API and reads
 * every response body into AppResult<T>. GetAsync and PostAsync both go through ProcessRequest,
 * which checks connectivity and waits for authorization unless the call is an auth request. It
 * then sends, and maps each status code to a result, a retry or an APIException. On a 401, one
 * request renews the token through the registered IUserRepository while the others wait on the
 * shared isAuthorized flag; a 403 goes to the IAuthClient. SetAuthorizationHeader must register
 * the repository before renewal or ResetAuthorizationHeader can work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using OneApp.Interfaces.Repository;
using OneApp.Resources;
using Xamarin.Forms;

namespace OneApp.RestService
{
  public class RestClient
  {
    /// <summary>
    /// Caps the attempts in ProcessRequest and the number of waits in CanContinueAsync.
    /// </summary>
    private const int MAXRETRYCOUNT = 3;
    /// <summary>
    /// Base unit for both waits: a 503 retry sleeps attempt × this value, and an authorization wait
    /// delays waitCount × this value.
    /// </summary>
    private const int LOCKED_DELAY_MILLISECONDS = 10000;
    /// <summary>
    /// The single instance, created by Initialize and cleared by Dispose.
    /// </summary>
    private static RestClient restClient = null;
    /// <summary>
    /// Static lock shared by singleton creation, the renewal flag and the authorization flag.
    /// </summary>
    static private Object lockAccess = new Object();
    /// <summary>
    /// True once a bearer header has been added; non-auth requests wait in CanContinueAsync while
    /// it is false. Volatile, so the unlocked first checks see writes made on other threads.
    /// </summary>
    volatile bool isAuthorized;
    readonly HttpClient httpClient;
    /// <summary>
    /// Set by SetAuthorizationHeader(IUserRepository); used to read the stored token and to renew
    /// the session.
    /// </summary>
    IUserRepository userRepository;
    IPlatformServices platformServices;
    /// <summary>
    /// Marks that one request is renewing the token, so other 401 handlers wait instead of renewing
    /// again.
    /// </summary>
    volatile bool isRenewTokenInProgress;
    /// <summary>
    /// Handles reauthentication when an auth request gets a 401 and revokes mobile access on a 403;
    /// set through SetAuthClient.
    /// </summary>
    IAuthClient authClient;

    private RestClient(HttpClient otherClient)
    {
      httpClient = otherClient;
    }

    private RestClient(HttpClient otherClient, IPlatformServices platformServices) : this(otherClient)
    {
      this.platformServices = platformServices;
    }

    /// <summary>
    /// Only the first call builds the client; later calls, even with other platform services, leave
    /// it unchanged. The base address comes from an environment variable when set, otherwise from a
    /// built-in default, and every request carries the API version and a JSON Accept header.
    /// </summary>
    public static void Initialize(IPlatformServices platformServices)
    {
      lock (lockAccess)
      {
        if (restClient == null)
        {
          restClient = new RestClient(new HttpClient
          {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("TIMECLOCK_API_BASEURL") ?? "https://api.timeclock.example/ServiceInternal/MobileApps/"),
            DefaultRequestHeaders =
            {
              {"API-Version", "1.0.0"},
              {"Accept", "application/json"}
            }
          }, platformServices);
        }
      }
    }

    /// <summary>
    /// Keeps the repository for later renewals, then adds the bearer header from its stored access
    /// token unless the client is already authorized, in which case the existing header stays.
    /// </summary>
    public void SetAuthorizationHeader(IUserRepository userRepository)
    {
      this.userRepository = userRepository;
      if (!isAuthorized)
      {
        SetAuthorizationHeader(userRepository.GetAccessToken());
      }
    }

    /// <summary>
    /// Removing first leaves a single Authorization header when the token changes; re-adding marks
    /// the client authorized again.
    /// </summary>
    public void ResetAuthorizationHeader()
    {
      httpClient.DefaultRequestHeaders.Remove("Authorization");
      SetAuthorizationHeader(userRepository.GetAccessToken());
    }

    /// <summary>
    /// Clears the flag before removing the header, so new non-auth requests start waiting instead
    /// of going out without a token.
    /// </summary>
    public void Unauthorize()
    {
      ClientNotAuthorized();
      httpClient.DefaultRequestHeaders.Remove("Authorization");
    }

    public void SetAuthClient(IAuthClient authClient)
    {
      this.authClient = authClient;
    }

    /// <summary>
    /// The null check here is unlocked, and Initialize rechecks under the lock. Without an earlier
    /// Initialize, a new PlatformServices is used.
    /// </summary>
    public static RestClient GetInstance()
    {
      if (restClient == null)
      {
        Initialize(new PlatformServices());
      }

      return restClient;
    }

    public void CancelPendingRequests()
    {
      httpClient.CancelPendingRequests();
    }

    public void Dispose()
    {
      httpClient.Dispose();
      // Clearing the static field makes the next GetInstance build a fresh client around a new
      // HttpClient.
      restClient = null;
    }

    public async Task<AppResult<T>> GetAsync<T>(string relativeUrl)
    {
      return await GetAsync<T>(relativeUrl, CancellationToken.None);
    }

    public async Task<AppResult<T>> GetAsync<T>(string relativeUrl, CancellationToken cToken)
    {
      // GETs carry no body and are never auth requests, so they always wait for authorization.
      return await ProcessRequest<T>(HttpMethod.Get, new Uri(relativeUrl, UriKind.Relative), null, cToken, false);
    }


    public async Task<AppResult<T>> PostAsync<T>(string relativeUrl, object payload)
    {
      return await PostAsync<T>(relativeUrl, payload, false);
    }

    /// <summary>
    /// authRequest true skips the authorization wait and routes a 401 to the auth client instead of
    /// token renewal. The serialized body lives in a MemoryStream that is disposed only after
    /// ProcessRequest returns or throws, which covers every retry.
    /// </summary>
    public async Task<AppResult<T>> PostAsync<T>(string relativeUrl, object payload, bool authRequest)
    {
      using (var stream = new MemoryStream())
      {
        using (var content = CreateHttpContent(stream, payload))
        {
          return await ProcessRequest<T>(HttpMethod.Post, new Uri(relativeUrl, UriKind.Relative), content, CancellationToken.None, authRequest);
        }
      }
    }

    /// <summary>
    /// Makes up to MAXRETRYCOUNT (3) attempts. The first 401 does not use up an attempt. A 503 waits
    /// (attempt number × 10 s), i.e. 10 s then 20 s, before retrying; on the third attempt it falls
    /// through to EnsureSuccessStatusCode and throws.
    /// </summary>
    async Task<AppResult<T>> ProcessRequest<T>(HttpMethod method, Uri requestUri, HttpContent content, CancellationToken cToken, bool isAuthRequest)
    {
      // Holds the last parsed body; it persists across attempts and supplies the error messages
      // used in the catch blocks.
      AppResult<T> result = null;
      HttpStatusCode statusCode = HttpStatusCode.OK;
      try
      {
        bool unauthorizedRetried = false;
        for (int i = 0; i < MAXRETRYCOUNT; i++)
        {
          try
          {
            // Checked before every attempt, so going offline between retries throws UserException
            // instead of sending.
            if (!platformServices.IsInternetConnectionAvailable())
            {
              throw new UserException(GlobalResource.InternetOffline);
            }

            // True only on the last attempt; a 503 is then no longer retried and goes through
            // EnsureSuccessStatusCode.
            var exit = (i + 1) == MAXRETRYCOUNT ? true : false;
            // CanContinueAsync either returns true or throws, so a non-auth request proceeds only
            // once the client is authorized.
            if (isAuthRequest || await CanContinueAsync())
            {
              var timer = new System.Diagnostics.Stopwatch();
              timer.Start();
              using (HttpResponseMessage response = await httpClient.SendAsync(CreateRequestMessage(method, requestUri, content), HttpCompletionOption.ResponseContentRead, cToken))
              {
                statusCode = response.StatusCode;
                // Only 200, 401, 403 and 500 bodies are parsed; for other codes result keeps
                // whatever it held before.
                if (IsServerHandledRequest(statusCode))
                {
                  result = await ReadResult<T>(response.Content);
                }

                // Everything except 401, 403 and a non-final 503 ends here. Success returns, while
                // a failing code such as 500 makes EnsureSuccessStatusCode throw
                // HttpRequestException, which the outer catch turns into an APIException with the
                // parsed error messages.
                if (statusCode != HttpStatusCode.Forbidden && statusCode != HttpStatusCode.Unauthorized && (statusCode != HttpStatusCode.ServiceUnavailable || exit))
                {
                  response.EnsureSuccessStatusCode();
                  timer.Stop();
                  // Timing is logged only for successful responses and covers both the send and
                  // the parsing.
                  Logger.TrackEvent($"API:{requestUri.ToString()}", new Dictionary<string, string>
                {
                  {"Timing", timer.ElapsedMilliseconds.ToString()}
                });
                  // A 200 whose body carries ErrorMessages still fails with an APIException.
                  if (result.ErrorMessages != null)
                  {
                    throw new APIException(response.StatusCode, result.ErrorMessages);
                  }

                  return result;
                }
              }
            }

            // Example of a non-auth request that keeps getting 401: i runs 0, back to 0, then 1
            // and 2, so four sends and four renewal attempts occur before the loop ends and the
            // final timeout APIException is thrown.
            if (statusCode == HttpStatusCode.Unauthorized)
            {
              if (isAuthRequest)
              {
                // The auth client completes this source when it finishes; its outcome is awaited
                // but not used, and the request returns null instead of throwing.
                TaskCompletionSource<bool> taskAuthenticate = new TaskCompletionSource<bool>();

                await authClient.Reauthenticate(taskAuthenticate, result.ErrorMessages);

                bool reauthenticated = await taskAuthenticate.Task;

                return null;
              }

              // Check, then recheck under the lock, so only one request performs the renewal; the
              // others wait in CanContinueAsync.
              bool preProcessToken = false;
              if (!isRenewTokenInProgress)
              {
                lock (lockAccess)
                {
                  if (!isRenewTokenInProgress)
                  {
                    preProcessToken = true;
                    isRenewTokenInProgress = true;
                  }
                }
              }

              if (preProcessToken && isRenewTokenInProgress)
              {
                try
                {
                  // Marks the client unauthorized first, so concurrent requests wait in
                  // CanContinueAsync until the new header is set.
                  ClientNotAuthorized();
                  // RenewSession posts the stored refresh token and saves the new access token;
                  // ResetAuthorizationHeader then re-reads that token and marks the client
                  // authorized. If renewal throws, the flag is still cleared but the client stays
                  // unauthorized, so waiting requests eventually throw in CanContinueAsync.
                  await userRepository.RenewSession(await platformServices.GetDeviceID());
                  ResetAuthorizationHeader();
                }
                finally
                {
                  isRenewTokenInProgress = false;
                }
              }
              else
              {
                await CanContinueAsync(); //hold the request till Authentication complete
              }
              // Offsets the loop increment once, so the first 401 retry does not count toward
              // MAXRETRYCOUNT.
              if (!unauthorizedRetried)
              {
                unauthorizedRetried = true;
                i--;
              }
              continue;
            }

            if (statusCode == HttpStatusCode.ServiceUnavailable)
            {
              Delay(i + 1);
              continue;
            }

            if (statusCode == HttpStatusCode.Forbidden)
            {
              // Hands the platform services to the auth client for revocation, then fails with the
              // 403 body's messages; a 403 is never retried.
              await authClient.RevokeMobileAccess(platformServices as PlatformServices);
              throw new APIException(statusCode, result.ErrorMessages);
            }
          }
          catch (System.Threading.Tasks.TaskCanceledException) when ((Device.RuntimePlatform == Device.iOS) && method == HttpMethod.Get)
          {
            //ios seems to have issue in retrieving a http 500 content.
            //https://bugzilla.xamarin.com/show_bug.cgi?id=45918
            //no return or code change required
          }
        }
      }
      catch (HttpRequestException hre)
      {
        if (result != null) //given message is available with the response
        {
          throw new APIException(statusCode, result.ErrorMessages);
        }

        // No parsed body, for example after a 404 or a third 503: the exception is logged and
        // replaced with a generic retry message.
        Logger.AddErrorLog(hre);
        throw new APIException(GlobalResource.Error_TryAgain);
      }
      catch (OperationCanceledException oce)
      {
        // In case of a TaskCanceledException, HttpClient.PostAsync throws a wrapped OperationCanceledException.
        // See this for more info: http://stackoverflow.com/questions/10547895/how-can-i-tell-when-httpclient-has-timed-out/12066376#12066376
        if (!cToken.IsCancellationRequested || (oce.CancellationToken != cToken))
        {
          Logger.AddErrorLog(oce);
          // A cancellation the caller did not request, such as an HttpClient timeout, is logged
          // and reported as a timeout.
          throw new APIException(HttpStatusCode.RequestTimeout, GlobalResource.Error_TryAgain, GlobalResource.Error_TryAgain);
        }

        // Only a cancellation of the caller's own token gets the cancelled warning, and it is not
        // logged.
        throw new APIException(HttpStatusCode.RequestTimeout, GlobalResource.Error_TryAgain, GlobalResource.Warn_RequestCancelled);
      }

      // Reached when every attempt ends in continue, for example repeated 401s, or repeated
      // swallowed cancellations on iOS GETs.
      throw new APIException(HttpStatusCode.RequestTimeout, GlobalResource.Error_TryAgain, GlobalResource.Error_TryAgain);
    }


    /// <summary>
    /// A new message is built for each attempt because an HttpRequestMessage cannot be sent twice;
    /// the same content object is attached each time.
    /// </summary>
    private HttpRequestMessage CreateRequestMessage(HttpMethod method, Uri requestUri, HttpContent content)
    {
      HttpRequestMessage request = CreateRequestMessage(method, requestUri);
      request.Content = content;
      return request;
    }

    /// <summary>
    /// A false result from TryAddWithoutValidation becomes a FormatException, which is logged with
    /// the token length and rethrown, so the client is marked authorized only after the header was
    /// added. A null token gives "Bearer " and a logged length of 0.
    /// </summary>
    private void SetAuthorizationHeader(string token)
    {
      try
      {
        if (!httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + token))
        {
          throw new FormatException("Error in setting authorization header even without validation.");
        }
      }
      catch (FormatException ex)
      {
        Logger.AddErrorLog(ex);
        Logger.AddErrorLog(new Exception($"Auth Token length = {token?.Length ?? 0}"));
        throw;
      }

      ClientAuthorized();
    }

    /// <summary>
    /// Checked again under the shared lock; the outer check avoids taking the lock when the flag is
    /// already set.
    /// </summary>
    private void ClientAuthorized()
    {
      if (!isAuthorized)
      {
        lock (lockAccess)
        {
          if (!isAuthorized)
          {
            isAuthorized = true;
          }
        }
      }
    }

    private void ClientNotAuthorized()
    {
      if (isAuthorized)
      {
        lock (lockAccess)
        {
          if (isAuthorized)
          {
            isAuthorized = false;
          }
        }
      }
    }

    /// <summary>
    /// Waits 10 s, 20 s, then 30 s for authorization without blocking the thread; if the client is
    /// still unauthorized after the third wait (60 s in all), it throws.
    /// </summary>
    private async Task<bool> CanContinueAsync()
    {
      // When the client is already authorized the loop is skipped and true returns at once; a
      // client authorized during the second wait resumes after 30 s in total.
      int waitCount = 0;
      while (!isAuthorized)
      {
        waitCount++;
        await Task.Delay(LOCKED_DELAY_MILLISECONDS * waitCount);
        if (waitCount >= MAXRETRYCOUNT)
        {
          throw new APIException(GlobalResource.WaitForAuthentication);
        }
      }

      return true;
    }

    private void Delay(int waitCount)
    {
      // Blocks the calling thread for waitCount × 10 s, so waitCount 2 sleeps 20 s.
      Thread.Sleep(waitCount * LOCKED_DELAY_MILLISECONDS);
    }

    /// <summary>
    /// These are the statuses whose bodies are read as AppResult&lt;T&gt;, so the error paths can
    /// use their ErrorMessages.
    /// </summary>
    private bool IsServerHandledRequest(HttpStatusCode statusCode)
    {
      switch (statusCode)
      {
        case HttpStatusCode.OK:
        case HttpStatusCode.Unauthorized:
        case HttpStatusCode.Forbidden:
        case HttpStatusCode.InternalServerError:
          return true;

        default:
          return false;
      }
    }

    private HttpRequestMessage CreateRequestMessage(HttpMethod method, Uri uri)
    {
      return new HttpRequestMessage(method, uri);
    }

    private async Task<AppResult<T>> ReadResult<T>(HttpContent responseContent)
    {
      // Streams the JSON straight into AppResult<T> with default serializer settings, without
      // first reading the body into a string.
      using (var s = await responseContent.ReadAsStreamAsync())
      {
        using (var sr = new StreamReader(s))
        {
          using (var reader = new JsonTextReader(sr))
          {
            var serializer = new JsonSerializer();
            return serializer.Deserialize<AppResult<T>>(reader);
          }
        }
      }
    }


    private HttpContent CreateHttpContent(MemoryStream memoryStream, object payload)
    {
      // Writes the payload as UTF-8 JSON without a byte order mark into the caller's stream.
      // leaveOpen keeps the stream usable after the writer is disposed, and the caller owns and
      // disposes it.
      using (var sw = new StreamWriter(memoryStream, new UTF8Encoding(false), 1024, true))
      using (var jtw = new JsonTextWriter(sw))
      {
        var serializer = new JsonSerializer();

        // Serialize the object
        serializer.Serialize(jtw, payload);
        jtw.Flush();
      }

      // Rewinding to 0 lets StreamContent read the JSON from the start.
      memoryStream.Seek(0, SeekOrigin.Begin);
      return new StreamContent(memoryStream) { Headers = { { "Content-Type", "application/json" } } };
    }
  }
}
