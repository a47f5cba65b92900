/*
 * Gets the app's log files to users in one of two ways. GetSharingOptionsAsync picks a route: off
 * iOS it returns the system-share identifier at once, and on iOS it asks through a two-item sheet.
 * GetAppLogsAsync reads each platform log file as text and returns it as a UTF-8 attachment.
 * UploadAppLogsToPHCAsync zips the logs, gets an upload specification from the repository, sends
 * the zip through the content client and then confirms with the repository. Each upload step logs
 * and returns false on failure, so no later step runs.
 */
using System.Text;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product.Logging;
using OneApp.Core.Models.Support;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.IO;
using SheetGroup = System.Collections.Generic.List<OneApp.Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>;

namespace OneApp.Managers
{
    /// <summary>
    /// Collects app log files to attach for sharing, or zips them and uploads them to the cloud for
    /// support.
    /// </summary>
    internal class AppLogsProvider : IAppLogsProvider
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppLogsProvider));
        private readonly IFileSystem _fileSystem;
        private readonly IPlatformLoggerFactory _platformLoggerFactory;
        private readonly IRepository _repository;
        private readonly IDeviceInfoProvider _deviceInfoProvider;
        private readonly CoreDeviceInformation? _deviceInformation;
        private readonly IAppContentClient _appContentClient;
        private readonly Interfaces.ISheetManager _sheetManager;

        public AppLogsProvider(
            IFileSystem fileSystem,
            IRepository repository,
            IDeviceInfoProvider deviceInfoProvider,
            CoreDeviceInformation coreDeviceInformation,
            IAppContentClient appContentClient,
            Interfaces.ISheetManager sheetManager)
        {
            _fileSystem = fileSystem;
            // The logger factory comes from the static LoggerFactory, not the constructor, so
            // listing and zipping both draw on the same platform log set.
            _platformLoggerFactory = LoggerFactory.PlatformLoggerFactory;
            _repository = repository;
            _deviceInfoProvider = deviceInfoProvider;
            _deviceInformation = coreDeviceInformation;
            _appContentClient = appContentClient;
            _sheetManager = sheetManager;
        }

        public async Task<string?> GetSharingOptionsAsync()
        {
            // Show this only on iPhones and iPads
            if (_deviceInformation!.PlatformType != PlatformType.iOS)
            {
                // This is the same identifier the sheet's second item carries, so callers can
                // handle both cases with one branch.
                return "ShareBySystemSheet";
            }

            // The identificationObject strings are what the method returns for a choice, and the
            // list order is the order shown in the sheet.
            SheetGroup sheet =
            [
                new CommandActionCellViewModel(FeatureResources.UploadSheetUploadToPHC, leftImage: ImageType.Upload, identificationObject: "UploadAppLogsToPHC"),
                new CommandActionCellViewModel(FeatureResources.UploadSheetShareViaOtherApps, leftImage: ImageType.Share, identificationObject: "ShareBySystemSheet")
            ];
            CommandActionCellViewModel? uploadChoice =
                await _sheetManager.DisplaySelectListAsync(FeatureResources.UploadSheetTitle, sheet);
            // A dismissed sheet yields an empty string, not null, so callers can tell it apart
            // from a choice.
            return uploadChoice?.IdentificationObject?.ToString() ?? string.Empty;
        }

        public async Task<List<Attachment>?> GetAppLogsAsync()
        {
            // The null-conditional Select keeps a null path list as null instead of throwing,
            // which the check below relies on.
            IEnumerable<string?>? logs = _platformLoggerFactory.GetLogFilePaths()
                ?.Select(x => x.Path);

            List<Attachment> attachments = new();
            // Null means the platform reported no log list, while an empty list means no log
            // files.
            if (logs == null)
            {
                return null;
            }

            foreach (string? file in logs)
            {
                // For example, a path ending in /logs/app.log gives the attachment name app.log,
                // and the full path is kept as the third argument.
                string? fileName = Path.GetFileName(file);
                // Each file is read whole into a string and then turned back into UTF-8 bytes, so
                // a file's full content sits in memory twice while it is handled.
                string? fileContent = await _fileSystem.ReadTextFromFileAsync(file);
                attachments.Add(new Attachment(Encoding.UTF8.GetBytes(fileContent), fileName, file));
            }

            return attachments;
        }

        public async Task<bool> UploadAppLogsToPHCAsync()
        {
            // Returns false early when no zip could be produced, before any cloud request is made.
            FileInformation? zippedAppLogs = await AppLogUtil.ZipAppLogFilesIntoSingleFileAsync(_fileSystem, _platformLoggerFactory, false, CancellationToken.None);
            // Nothing has been requested from the cloud yet, so a missing zip needs no cleanup.
            if (zippedAppLogs == null)
            {
                _logger.Error("could not find app logs!");
                return false;
            }

            // Extra information along the logs that will be provided
            AppLogsUploadRequest uploadRequest = new()
            {
                AppInstallationId = _deviceInfoProvider.DeviceId,
                Description = "SOLTEVO App logs",
                FileName = "oneApp_logs.zip",
                SessionKey = SessionKeyUtil.BuildSessionKey(),
                UploadReason = UploadReason.UserRequested
            };

            (DeviceUploadSpecification? uploadSpecs, string errorReason) = await _repository.GetAppLogsUploadSpecificationAsync(uploadRequest);
            // Any non-empty error reason aborts the upload before the specification is used.
            if (!string.IsNullOrEmpty(errorReason))
            {
                _logger.Error($"error trying to upload app logs to cloud. Reason {errorReason} ");
                return false;
            }

            // Validate upload specification before proceeding
            if (string.IsNullOrEmpty(uploadSpecs.UploadUri) || 
                !Uri.IsWellFormedUriString(uploadSpecs.UploadUri, UriKind.Absolute))
            {
                // The null-coalesce logs the word null when the URI is missing, since a null URI
                // also fails the check above.
                _logger.Error($"Invalid upload URI: {uploadSpecs.UploadUri ?? "null"}");
                return false;
            }

            using MemoryStream ms = new(_fileSystem.ReadFileBytes(zippedAppLogs.Value.Path));
            // Setting the position to zero makes the upload read the zip bytes from their start.
            ms.Position = 0;
            // The repository's specification is copied into the shape the content client takes.
            // The Id is turned into the same string later sent to the confirm call, which pairs
            // the confirmation with this upload.
            var spec = new Core.Models.ProductHealthCenter.Upload.SpecificationResponse
            {
                Headers = uploadSpecs.UploadHeaders,
                HttpMethod = uploadSpecs.UploadMethod,
                Id = uploadSpecs.Id.ToString(),
                UploadUrl = uploadSpecs.UploadUri
            };

            // If the transfer returns false, the method stops, so the repository gets no confirm
            // call for a failed upload.
            if (!await _appContentClient.UploadImageAsync(spec, ms))
            {
                _logger.Error("failed while uploading the zipped app logs");
                return false;
            }

            (bool confirmUploadResult, string? confirmError) confirmResult = await _repository.ConfirmAppLogsUploadAsync(uploadSpecs.Id.ToString());
            _logger.Debug(() => $"uploaded zipped app logs to cloud. Result is {confirmResult.confirmUploadResult}");
            // A confirm error is only logged; the returned value still comes from the confirm
            // result flag.
            if (!string.IsNullOrEmpty(confirmResult.confirmError))
            {
                _logger.Error($"failed uploading zipped app logs to cloud. Reason is {confirmResult.confirmError}");
            }

            // True means the bytes were sent and the repository reported the upload confirmed.
            return confirmResult.confirmUploadResult;
        }
    }
}
