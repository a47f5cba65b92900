using System.IO;
using System.IO.Compression;
using OneApp.Logging;

namespace OneApp.Utilities.IO;

/// <summary>
/// Packs the app's log files into one zip file in the binary cache folder.
/// </summary>
public static class AppLogUtil
{
    public const string ZippedAppLogsFileName = "oneApp_logs.zip";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppLogUtil));

    /// <summary>
    /// Zips the log files the factory names (with includeArchives also the older ones) into one
    /// file, replacing an earlier zip. Null when there is no log file or the zip failed.
    /// </summary>
    public static async Task<FileInformation?> ZipAppLogFilesIntoSingleFileAsync(IFileSystem fileSystem,
        IPlatformLoggerFactory platformLoggerFactory, bool includeArchives, CancellationToken cancellationToken)
    {
        try
        {
            var logFiles = platformLoggerFactory.GetLogFilePaths(includeArchives)
                .Where(file => File.Exists(file.Path))
                .ToList();
            if (logFiles.Count == 0)
            {
                return null;
            }

            using var zipContent = new MemoryStream();
            using (var archive = new ZipArchive(zipContent, ZipArchiveMode.Create, true))
            {
                foreach (var logFile in logFiles)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var entry = archive.CreateEntry(Path.GetFileName(logFile.Path), CompressionLevel.Optimal);
                    entry.LastWriteTime = logFile.LastModified;

                    // The current log file is still open for writing by the logger.
                    await using var input = new FileStream(logFile.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                    await using var output = entry.Open();
                    await input.CopyToAsync(output, cancellationToken).ConfigureAwait(false);
                }
            }

            var zipPath = Path.Combine(fileSystem.BinaryCacheFolderPath, ZippedAppLogsFileName);
            fileSystem.DeleteFileIfExists(zipPath);
            zipContent.Position = 0;
            await fileSystem.SaveStreamAsync(zipPath, zipContent).ConfigureAwait(false);
            return new FileInformation(zipPath, zipContent.Length);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            _logger.Error(exception, "Zipping the app logs failed");
            return null;
        }
    }
}
