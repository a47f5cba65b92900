/*
 * Both methods are empty and virtual, so this class has no effect unless a subclass overrides
 * them.
 */
using OneApp.Core.Interfaces.Networking.Bonjour;

namespace OneApp.Application.Networking.Bonjour;

public class MulticastLockManager : IMulticastLockManager
{
    public virtual void AcquireMulticastLock(string caller)
    {
    }

    public virtual void ReleaseMulticastLock(string caller)
    {
    }
}
