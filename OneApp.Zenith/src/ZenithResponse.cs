/*
 * Holds either a call's result or its error. On failure Result stays default(T), and a null result
 * still counts as success.
 */
namespace OneApp.Zenith;

public class ZenithResponse<T>
{
    internal ZenithResponse(T result)
    {
        Result = result;
    }

    internal ZenithResponse(ZenithResponseError responseError)
    {
        ResponseError = responseError;
    }

    public ZenithResponseError ResponseError { get; private set; }

    public bool IsSuccessful => ResponseError == null;

    public T Result { get; private set; }
}
