/*
 * Result of a call that returns no data; it counts as successful exactly when no error was
 * supplied.
 */
namespace OneApp.Zenith;

public class ZenithEmptyResponse
{
    internal ZenithEmptyResponse()
    {
    }

    internal ZenithEmptyResponse(ZenithResponseError responseError)
    {
        ResponseError = responseError;
        }

    public ZenithResponseError ResponseError { get; private set; }

    public bool IsSuccessful => ResponseError == null;
}
