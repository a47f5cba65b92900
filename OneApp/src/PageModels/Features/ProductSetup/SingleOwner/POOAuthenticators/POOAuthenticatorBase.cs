/*
 * Base for proof-of-ownership authenticators, supplying a default timeout in seconds from the
 * shared connection timeouts.
 */
using OneApp.SharedPortableAudio;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOAuthenticators;

public abstract class POOAuthenticatorBase
{
    public virtual int GetTimeoutInSec()
    {
        return PortableAudioConnectionTimeouts.AwaitBaldwinPOOAuthenticationTimeOutAsSec;
    }
}
