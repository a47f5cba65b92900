/*
 * Logs how long each window of delivered update packets takes, using one stopwatch that runs
 * across windowSize packets; PackageDelivered is meant to be called once per packet.
 */
using OneApp.Logging;
using System.Diagnostics;

namespace OneApp.Play.Managers.DFU;

public class SoftwareUpdatePerformanceMonitor
{
    private readonly ILogger _logger;
    private readonly int _windowSize;
    private readonly Stopwatch _stopwatch;
    private int _packetsCounter;

    public SoftwareUpdatePerformanceMonitor(string friendlyName, int windowSize = 100)
    {
        _logger = LoggerFactory.CreateLogger(friendlyName);
        _windowSize = windowSize;
        _stopwatch = new Stopwatch();
    }

    public void PackageDelivered()
    {
        if (_packetsCounter == 0)
        {
            _stopwatch.Start();
        }

        _packetsCounter++;
        // With the default of 100, the stopwatch starts on the first call and the time is logged
        // on the 101st; the counter then resets, so the next call starts a new window.
        if (_packetsCounter > _windowSize)
        {
            _packetsCounter = 0;
            _stopwatch.Stop();
            var elapsedMilliseconds = _stopwatch.ElapsedMilliseconds;
            _logger.Info($"Took {elapsedMilliseconds}ms to send {_windowSize} packets");
            _stopwatch.Reset();
        }
    }
}
