/*
 * Deezer HTTP error exception; neither constructor sets Type or Code, so callers assign them
 * afterwards.
 */
using System;

namespace OneApp.Sources.Deezer.Models.Exceptions;

public class HttpDeezerErrorException : Exception
{
    public HttpDeezerErrorException(string message) : base(message)
    {
    }

    public HttpDeezerErrorException() : base()
    {
    }

    public string Type { get; set; }

    public int Code { get; set; }
}
