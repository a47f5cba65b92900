using System;

namespace OneApp.Core.Events;

/// <summary>
/// Event arguments carrying one value.
/// </summary>
public class EventArg<T> : EventArgs
{
    public EventArg(T data)
    {
        Data = data;
    }

    public T Data { get; }
}
