/*
 * General Deezer exception, thrown by DeezerBatchSearchResult when a search fails.
 */
using System;

namespace OneApp.Sources.Deezer.Models.Exceptions;

public class DeezerException : Exception
{
    public DeezerException()
    {
    }

    public DeezerException(string message) : base(message)
    {
    }
}
