using OneApp.Logging;
using Xunit;

namespace OneApp.Tests.Logging;

public class DisposableLoggerTests
{
    private sealed class MemoryLogger : DisposableLogger
    {
        public List<string> Flushed { get; } = new();

        protected override Task FlushLogAsync()
        {
            Flushed.AddRange(LogLines);
            return base.FlushLogAsync();
        }
    }

    [Fact]
    public void LinesCarryTimestampAndJoinedPartsInTimeOrder()
    {
        // Disposed: left to the finalizer, the flush clears a bag that may already be finalized and crashes the test host.
        using var logger = new MemoryLogger();
        logger.WriteLog("a", "b");
        Thread.Sleep(5);
        logger.WriteLog("c");

        var lines = logger.LogLines.ToList();

        Assert.Equal(2, lines.Count);
        Assert.Matches(@"^\d{4}\.\d{2}\.\d{2}-\d{2}:\d{2}:\d{2}\.\d{3};a;b$", lines[0]);
        Assert.EndsWith(";c", lines[1]);
    }

    [Fact]
    public void DisposeFlushesPendingLinesOnce()
    {
        var logger = new MemoryLogger();
        logger.WriteLog("x");

        logger.Dispose();

        Assert.Single(logger.Flushed);
        Assert.Empty(logger.LogLines);
    }
}
