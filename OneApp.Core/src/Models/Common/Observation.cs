/*
 * Wraps either a result or an error; the constructor is protected, so outside a subclass Success
 * and Fail are the ways to build one.
 */
using System;

namespace OneApp.Core.Models.Common;

public class Observation<T>
{
    protected Observation(T result = default, Exception error = null)
    {
        Result = result;
        Error = error;
    }

    public T Result { get; protected set; }

    public Exception Error { get; protected set; }

    /// <summary>
    /// Success is judged only by Error, so Fail(null) reports success.
    /// </summary>
    public bool IsSuccessful => Error == null;

    public static Observation<T> Success(T result)
    {
        return new Observation<T>(result);
    }

    public static Observation<T> Fail(Exception error)
    {
        return new Observation<T>(error: error);
    }
}
