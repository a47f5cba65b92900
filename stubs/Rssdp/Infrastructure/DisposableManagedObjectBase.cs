// Stand-in for Rssdp (not served): base of the objects that hold sockets.
namespace Rssdp.Infrastructure;

public abstract class DisposableManagedObjectBase : IDisposable
{
    public bool IsDisposed { get; private set; }

    public void Dispose()
    {
        if (IsDisposed) return;
        IsDisposed = true;
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected abstract void Dispose(bool disposing);
}
