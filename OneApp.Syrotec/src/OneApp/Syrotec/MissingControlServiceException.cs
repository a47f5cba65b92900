/*
 * Exception with no message or data, identified only by its type.
 */
using System;

namespace OneApp.Syrotec;

public class MissingControlServiceException : Exception
{
    public MissingControlServiceException()
    {
    }
}
