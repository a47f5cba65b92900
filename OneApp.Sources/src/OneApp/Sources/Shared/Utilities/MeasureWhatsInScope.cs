/*
 * Logs, under the given name, the milliseconds between construction and Dispose, so wrapping code
 * in a using block times it.
 */
using OneApp.Logging;
using System;

namespace OneApp.Sources.Shared.Utilities;

public class MeasureWhatsInScope : IDisposable
{
    private readonly ILogger _logger;
    private readonly string _name;
    private DateTime _start;

    public MeasureWhatsInScope(ILogger logger, string name)
    {
        _logger = logger;
        _name = name;
        _start = DateTime.Now;

    }

    public void Dispose()
    {
        _logger.Info($"Elapsed {_name} {(DateTime.Now - _start).TotalMilliseconds}");
    }
}
