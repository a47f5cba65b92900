/*
 * HTTP authentication for Java HttpURLConnection requests. A module declares its scheme, answers a
 * challenge, and can pre-authenticate, producing an Authorization from credentials.
 */
using System.Net;
using Java.Net;

namespace OneApp.Platforms.Android.Net;

public enum AuthenticationScheme
{
    None,
    Unsupported,
    Basic,
    Digest
}

public interface IAndroidAuthenticationModule
{
    AuthenticationScheme Scheme { get; }
    string AuthenticationType { get; }
    bool CanPreAuthenticate { get; }
    Authorization Authenticate(string challenge, HttpURLConnection request, ICredentials credentials);
    Authorization PreAuthenticate(HttpURLConnection request, ICredentials credentials);
}
