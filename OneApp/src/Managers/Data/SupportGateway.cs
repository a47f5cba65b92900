/*
 * Sends error reports and user feedback to the repository, optionally with log files attached.
 * Both submit methods check their argument, then, when logs are wanted, ask LogFilePaths for the
 * current log entries and pass them to GetAttachmentsAsync. That method reads the current log and
 * the newest other log into an Attachments object. Any failure after the argument check is logged
 * and returned as false, including failures in resolving the repository, listing the logs or
 * reading a file.
 */
using OneApp.Cloud;
using OneApp.Core.Data.Mail;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

namespace OneApp.Managers.Data
{
    public class SupportGateway : ISupportGateway
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SupportGateway));
        /// <summary>
        /// Resolved only on first use, through the Repository property. That property is read
        /// inside the try blocks, so a failure to create the repository also ends in false.
        /// </summary>
        private readonly Lazy<IRepository> _repository;

        /// <summary>
        /// Supplies the log file entries to attach. The internal setter lets code in the same
        /// assembly replace the source. The default asks LoggerFactory for its paths and copies
        /// them into a list.
        /// </summary>
        internal Func<List<LogFileInformation>> LogFilePaths { get; set; } = () =>
        {
            return LoggerFactory.GetLogFilePaths(false).ToList();
        };

        public SupportGateway(Lazy<IRepository> repository)
        {
            _repository = repository;
        }

        private IRepository Repository => _repository.Value;

        public async Task<bool> SubmitErrorAsync(ErrorReportData errorReportData, bool includeLogFiles = true)
        {
            // Runs before the try, so whatever this check throws reaches the caller instead of
            // becoming false.
            _ = errorReportData.ThrowIfParameterIsNull(nameof(errorReportData));

            try
            {
                // The attachments are fully built before the repository call. With includeLogFiles
                // false, an empty Attachments is sent and no file is opened.
                return await Repository.SubmitErrorDataAsync(
                    errorReportData,
                    includeLogFiles
                        ? await GetAttachmentsAsync(LogFilePaths())
                        : new Attachments());
            }
            catch (Exception error)
            {
                _logger.Error(error, "An error occurred when sending an error report");
                // Callers only learn success or failure; the exception itself goes only to the
                // log.
                return false;
            }
        }

        public async Task<bool> SubmitFeedbackAsync(CloudApiRegisterFeedbackModel feedbackModel, bool includeLogFiles = true)
        {
            _ = feedbackModel.ThrowIfParameterIsNull(nameof(feedbackModel));

            try
            {
                return await Repository.SubmitFeedbackAsync(
                    feedbackModel,
                    includeLogFiles
                        ? await GetAttachmentsAsync(LogFilePaths())
                        : new Attachments());
            }
            catch (Exception error)
            {
                _logger.Error(error, "An error occurred when sending an error report");
                return false;
            }
        }

        /// <summary>
        /// Gets the attachments, holding:
        /// - Current log
        /// - One previous log
        /// </summary>
        /// <returns>The attachments.</returns>
        /// <param name="logFilePaths">log file information.</param>
        private async Task<Attachments> GetAttachmentsAsync(List<LogFileInformation> logFilePaths)
        {
            Attachments attachments = new();

            // A null list leaves both attachments unset. The current log is found by its exact
            // file name, so a file with any other name never fills CurrentAppLog.
            LogFileInformation currentLog = logFilePaths?.FirstOrDefault(p => Path.GetFileName(p.Path) == "OneApp.log");
            if (currentLog is not null)
            {
                using (Stream fileStream = File.OpenRead(currentLog.Path))
                {
                    using (StreamReader reader = new(fileStream))
                    {
                        // The reader decodes the file as UTF-8 unless a byte order mark says
                        // otherwise. The text is then re-encoded as UTF-8, so the attachment bytes
                        // are always UTF-8.
                        string currentLogContent = await reader.ReadToEndAsync();
                        attachments.CurrentAppLog = new(System.Text.Encoding.UTF8.GetBytes(currentLogContent), "OneApp.log");
                    }
                }
            }

            if (logFilePaths is not null)
            {
                // Sorted descending by LastModified, and the loop breaks after the first file, so
                // the most recent previous log is the one attached.
                foreach (var previousLogInformation in logFilePaths
                    .Where(p => Path.GetFileName(p.Path) != "OneApp.log")
                    .OrderByDescending(x => x.LastModified))
                {
                    // Example: with the current log, b modified yesterday and c modified two days
                    // ago, the current log is skipped and b comes first. b is attached under its
                    // own file name, and c is never opened.
                    string previousLogFileName = Path.GetFileName(previousLogInformation.Path);

                    using (Stream fileStream = File.OpenRead(previousLogInformation.Path))
                    {
                        using (StreamReader reader = new(fileStream))
                        {
                            string previousLogContent = await reader.ReadToEndAsync();
                            attachments.PreviousAppLog = new(System.Text.Encoding.UTF8.GetBytes(previousLogContent), previousLogFileName);
                            break;
                        }
                    }
                }
            }

            return attachments;
        }
    }
}
