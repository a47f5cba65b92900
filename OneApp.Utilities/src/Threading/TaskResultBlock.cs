namespace OneApp.Utilities.Threading;

/// <summary>
/// Class that is used as return value in task execution.
/// </summary>
/// <typeparam name="T">Type of data object</typeparam>
public class TaskResultBlock<T>
{
    public TaskResultBlock(bool isSuccess, T? data, bool didTimeout = false)
    {
        IsSuccess = isSuccess;
        Data = data;
        DidTimeOut = didTimeout;
    }

    public bool IsSuccess { get; private set; }

    public T? Data { get; private set; }

    public bool DidTimeOut { get; private set; }

    public void ClearData()
    {
        // Disposes the data it holds when that data is disposable, so after ClearData the previous
        // Data object must not be used.
        if (Data is IDisposable disposable)
        {
            disposable.Dispose();
        }
        Data = default;
    }
}
