/*
 * Exception that carries a Zenith response error and a caller-supplied flag saying whether an
 * incorrect product was reached.
 */
using System;

namespace OneApp.Zenith;

public class ZenithException : Exception
{
    public ZenithException(ZenithResponseError responseError, bool incorrectProductReached)
    {
        ResponseError = responseError;
        IncorrectProductReached = incorrectProductReached;
        }

    public bool IncorrectProductReached { get; }

    public ZenithResponseError ResponseError { get; }
}
