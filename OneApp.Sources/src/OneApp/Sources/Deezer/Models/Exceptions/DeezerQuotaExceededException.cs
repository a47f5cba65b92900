/*
 * Exception type for an exceeded Deezer quota, created with or without a message.
 */
using System;

namespace OneApp.Sources.Deezer.Models.Exceptions;

public class DeezerQuotaExceededException : Exception
{
    public DeezerQuotaExceededException()
    {
    }

    public DeezerQuotaExceededException(string message) : base(message)
    {
    }
}
