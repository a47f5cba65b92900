using System.Net.Http;
using System.Net.Sockets;

namespace OneApp.Utilities.Extensions;

public static class ExceptionExtensions
{
    /// <summary>
    /// Whether the exception, or one inside it, says the network or host could not be reached.
    /// </summary>
    public static bool IsNoNetworkException(this Exception exception)
    {
        for (var current = exception; current != null; current = current.InnerException)
        {
            switch (current)
            {
                case SocketException:
                    return true;
                case HttpRequestException { HttpRequestError: HttpRequestError.NameResolutionError or HttpRequestError.ConnectionError or HttpRequestError.ProxyTunnelError }:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether the exception only says that a task or operation was cancelled.
    /// </summary>
    public static bool IsCanceledTaskException(this Exception exception)
    {
        return exception is OperationCanceledException;
    }
}
