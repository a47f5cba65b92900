using OneApp.Logging;
using Xunit;

namespace OneApp.Tests.Logging;

[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class PlatformLoggerFactoryTests
{
    [Fact]
    public void LinesStartWithTheDateAndCarryTheLevelLetter()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var factory = new PlatformLoggerFactory(dir);

        factory.CreateLogger("Test").Error(new InvalidOperationException("boom"), "failed");
        factory.CreateLogger("Test").Debug(() => "details");

        var files = factory.GetLogFilePaths(false).ToList();
        Assert.Single(files);
        Assert.Equal("OneApp.log", Path.GetFileName(files[0].Path));
        var lines = File.ReadAllLines(files[0].Path);
        Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} E Test: failed$", lines[0]);
        Assert.Contains(lines, l => l.Contains("boom"));
        Assert.Matches(@" D Test: details$", lines.Last());
    }

    [Fact]
    public void TraceIsOnlyWrittenWhileEnabled()
    {
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var factory = new PlatformLoggerFactory(dir);
        var logger = factory.CreateLogger("Test");

        logger.Trace(() => "before");
        factory.EnableTraceLoggingForLimitedTime(TimeSpan.FromMilliseconds(300));
        logger.Trace(() => "during");
        Thread.Sleep(600);
        logger.Trace(() => "after");
        logger.Info("end");

        var text = File.ReadAllText(factory.GetLogFilePaths().First().Path);
        Assert.DoesNotContain("before", text);
        Assert.Contains("during", text);
        Assert.DoesNotContain("after", text);
    }

    [Fact]
    public void LoggersMadeBeforeConfigurationWriteToTheConfiguredFactory()
    {
        var logger = LoggerFactory.CreateLogger("Early");
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        LoggerFactory.ConfigureLogging(new PlatformLoggerFactory(dir));

        logger.Warn("late configured");

        var text = File.ReadAllText(LoggerFactory.GetLogFilePaths().First().Path);
        Assert.Contains(" W Early: late configured", text);
    }
}
