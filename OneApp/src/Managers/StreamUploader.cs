/*
 * Uploads image streams through TaskUtil.ExecuteInParallelAsync, passing 4 as its last argument.
 * For each stream, the repository supplies an upload specification, the content client uploads the
 * image, and the upload is then confirmed by the specification's id. A stream counts as successful
 * only when both the upload and the confirmation succeed.
 */
using OneApp.Logging;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities;
namespace OneApp.Managers;

public class StreamUploader : IStreamUploader
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("StreamUploader");
    private readonly IRepository _repository;
    private readonly IAppContentClient _appContentClient;
    private readonly INotificationManager _notificationManager;

    public StreamUploader(IRepository repository, IAppContentClient appContentClient, INotificationManager notificationManager)
    {
        _repository = repository;
        _appContentClient = appContentClient;
        _notificationManager = notificationManager;
    }

    public Task UploadStreamsAsync(List<Stream> streams)
    {
        // The per-stream booleans are not returned, so the caller only learns when the whole batch
        // has finished.
        return TaskUtil.ExecuteInParallelAsync(streams, UploadImageAsync, 4);
    }

    private async Task<bool> UploadImageAsync(Stream stream)
    {
        var uploadSpecification = await _repository.RequestSpecificationForImageUploadAsync();
        if (uploadSpecification is not null)
        {
            if (await _appContentClient.UploadImageAsync(uploadSpecification, stream))
            {
                _logger.Info($"Start confirming image upload: {uploadSpecification.Id}");
                var response = await _repository.ConfirmSupportImageUploadAsync(uploadSpecification.Id);
                // A failed confirmation is only logged, with no user notification.
                if (!response)
                {
                    _logger.Warn("Failed to confirm upload of image.");
                }

                return response;
            }

            // Only a failed upload notifies the user, with a two-minute cooldown; a missing
            // specification returns false silently.
            _logger.Warn("Failed to upload image.");
            _notificationManager.ShowNotification(new NotificationMessage("Failed to upload image", NotificationType.Error, CooldownDuration.TwoMinutes));
        }

        return false;
    }
}
