/*
 * Exception type signalling a failed Deezer authentication, with or without a message.
 */
using System;

namespace OneApp.Sources.Deezer.Models.Exceptions;

public class DeezerAuthenticationException : Exception
{
    public DeezerAuthenticationException()
    {
    }

    public DeezerAuthenticationException(string message)
        : base(message)
    {
    }
}
