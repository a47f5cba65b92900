/*
 * Wraps MozartListeningModeApi for the product listening-mode interface. It reads the active mode,
 * creates, updates, deletes and resets modes, reads sound features, and re-raises device
 * listening-mode notifications as ListeningModeChanged. The constructor subscribes to the
 * notification events, and Dispose removes that subscription. Until Dispose is called, the
 * notification source keeps a reference to this manager and its handler keeps firing. API failures
 * are logged and turned into null, empty, default or false results instead of exceptions. Creation
 * retries with an increasing id while the device answers "already exists". Favourite ids are held
 * only in memory.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Logging;
using OneApp.Mozart.Api.Sound;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers.Sound;

class MozartListeningModeManager : IProductListeningModeManager, IDisposable
{
    private readonly ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger("MozartListeningModeManager");
    private readonly MozartListeningModeApi _listeningModeApi;
    private readonly IMozartNotificationEvents _mozartNotificationEvents;
    /// <summary>
    /// Filled by AddFavoriteListeningModesAsync. Because it is a set, a repeated id is stored once.
    /// </summary>
    private readonly HashSet<int> _favoriteListeningModeIds = [];

    public event EventHandler<ListeningMode> ListeningModeChanged;

    public MozartListeningModeManager(MozartListeningModeApi listeningModeApi,
        IMozartNotificationEvents mozartNotificationEvents)
    {
        this._listeningModeApi = listeningModeApi;
        this._mozartNotificationEvents = mozartNotificationEvents;

        // This subscription is paired with the unsubscribe in Dispose. Both must reference the
        // same method for the removal to take effect.
        this._mozartNotificationEvents.OnListeningModeChanged += OnListeningModeChanged;
    }

    public void Dispose()
    {
        this._mozartNotificationEvents.OnListeningModeChanged -= OnListeningModeChanged;
    }

    public async Task<int?> GetActiveListeningModeIdAsync()
    {
        var response = await this._listeningModeApi.GetActiveListeningMode();
        if (response.IsSuccessful)
        {
            // A successful reply without an id yields -1, whereas a failed call yields null (the
            // default for int?). So -1 means the device answered, and null means the call failed.
            return response.Result.Id ?? -1;
        }

        this._logger.Warn($"Error while getting Active Listening Mode. Error: {response.ResponseError}");
        return default;
    }

    public async Task<ListeningMode> GetListeningModeByIdAsync(int id)
    {
        var response = await this._listeningModeApi.GetListeningModeByIdAsync(id);
        if (!response.IsSuccessful)
        {
            this._logger.Warn($"Error while getting listening mode by ID, for ID: {id}. Error: {response.ResponseError}");
            return null;
        }

        return response.Result.Convert();
    }

    public async Task SetActiveListeningModeAsync(int id)
    {
        var response = await this._listeningModeApi.SetActiveListeningMode(id);
        if (!response.IsSuccessful)
        {
            this._logger.Warn($"Error while Activating Listening mode with ID: {id}. Error: {response.ResponseError}");
        }
    }

    public async Task<List<ListeningMode>> GetAvailableListeningModesAsync()
    {
        var response = await this._listeningModeApi.GetAvailableListeningModes();
        if (response.IsSuccessful)
        {
            return response.Result.Convert();
        }

        this._logger.Warn($"Error retrieving available listening modes. Error: {response.ResponseError}");
        // This returns an empty list on failure. GetAvailableListeningModesConvertedAsync makes
        // the same call but returns null, which lets callers detect the failure.
        return [];
    }

    public async Task<List<ListeningMode>> GetAvailableListeningModesConvertedAsync()
    {
        var response = await this._listeningModeApi.GetAvailableListeningModes();
        if (response.IsSuccessful)
        {
            return response.Result.Convert();
        }

        this._logger.Warn($"Error retrieving available listening modes. Error: {response.ResponseError}");
        return null;
    }

    public async Task<bool> CreateNewListeningModeAsync(ListeningMode mozartListeningMode)
    {
        var convertedMode = mozartListeningMode.Convert();

        var response = await this._listeningModeApi.CreateNewListeningMode(convertedMode);

        // The loop continues only while the response carries an ApiException whose
        // MozartErrorModel body is non-null. A success, or a failure without such a body, ends the
        // loop and falls to the IsSuccessful check.
        while (response?.ResponseError?.Exception is ApiException<MozartErrorModel> {Result: { } errorResponse })
        {
            // When ErrorMessage is null, `?.Equals` yields null and `!= true` holds, so that case
            // is treated as a real error. Only an exact, case-insensitive "already exists" leads
            // to a retry.
            if (errorResponse.ErrorMessage?.Equals("already exists", StringComparison.InvariantCultureIgnoreCase) != true)
            {
                var errorDetails = $"ErrorCode: {errorResponse.ErrorCode}, ErrorId: {errorResponse.ErrorId}, ErrorMessage: {errorResponse.ErrorMessage}";
                this._logger.Error($"Failed to create new listening mode with id {mozartListeningMode.Id}. Error: {response.ResponseError} - {errorDetails}");
                return false;
            }

            // The id is incremented on the caller's own object, so the caller sees the id that was
            // finally used. For example, if ids 5 and 6 exist, starting at 5 retries with 6 and
            // then 7, and the object ends with Id 7. Retries continue for as long as the device
            // keeps answering "already exists".
            mozartListeningMode.Id++;

            // The mode is converted again on each retry because the incremented Id must appear in
            // the request body.
            response = await this._listeningModeApi.CreateNewListeningMode(mozartListeningMode.Convert());
        }

        if (response.IsSuccessful)
        {
            return true;
        }

        this._logger.Error($"Failed to create new listening mode with id {mozartListeningMode.Id}. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> UpdateListeningModeAsync(ListeningMode mozartListeningMode, int id)
    {
        // This overload targets the explicit id parameter, which may differ from the mode's own
        // Id. The overload below uses the converted mode's Id instead.
        var response = await this._listeningModeApi.UpdateListeningMode(mozartListeningMode.Convert(), id);
        if (response.IsSuccessful)
        {
            return true;
        }

        this._logger.Warn($"Failed to update listening mode with ID: {id}. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> UpdateListeningModeAsync(ListeningMode listeningMode)
    {
        var mode = listeningMode.Convert();

        var response = await this._listeningModeApi.UpdateListeningMode(mode, mode.Id);
        if (response.IsSuccessful)
        {
            return true;
        }

        this._logger.Warn($"Failed to update listening mode. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> DeleteListeningModeAsync(int id)
    {
        var response = await this._listeningModeApi.DeleteListeningMode(id);
        if (response.IsSuccessful)
        {
            return true;
        }

        this._logger.Warn($"Failed to delete listening mode with ID: {id}. Error: {response.ResponseError}");
        return false;
    }

    public async Task<List<IListeningModeFeatureSettings>> GetSoundFeaturesAsync()
    {
        var response = await this._listeningModeApi.GetSoundFeatures();
        if (response.IsSuccessful)
        {
            // A successful response with a null Result yields null, just as a failed call does.
            return response.Result?.ConvertToSoundSettings();
        }

        this._logger.Warn($"Failed to get sound features. Error: {response.ResponseError}");
        return null;
    }

    /// <summary>
    /// This makes the same API call and conversion as GetSoundFeaturesAsync and differs only in its
    /// log message.
    /// </summary>
    public async Task<List<IListeningModeFeatureSettings>> GetListeningModeFeatureSettingsAsync()
    {
        var response = await this._listeningModeApi.GetSoundFeatures();
        if (response.IsSuccessful)
        {
            return response.Result?.ConvertToSoundSettings();
        }

        this._logger.Warn($"Failed to get listening mode sound features. Error: {response.ResponseError}");
        return null;
    }

    public async Task<List<ListeningMode>> ResetListeningModesAsync()
    {
        var response = await this._listeningModeApi.ResetListeningModesAsync();
        if (response.IsSuccessful)
        {
            // On success, the device's list of modes after the reset is returned, converted. On
            // failure, null is returned.
            return response.Result.Convert();
        }

        this._logger.Warn($"Failed to reset listening modes. Error: {response.ResponseError}");
        return null;
    }

    public async Task<ListeningMode> ResetListeningModeAsync(int listeningModeId)
    {
        var response = await this._listeningModeApi.ResetListeningModeAsync(listeningModeId);
        if (response.IsSuccessful)
        {
            return response.Result.Convert();
        }

        this._logger.Warn($"Failed to reset listening mode. Error: {response.ResponseError}");
        return null;
    }

    /// <summary>
    /// The speaker's API has no favourites resource, so the favourite ids are kept by this manager,
    /// which lives as long as the product.
    /// </summary>
    public Task AddFavoriteListeningModesAsync(List<int> listeningModeIds)
    {
        // UnionWith adds only ids not yet present and never removes any. A null list makes it
        // throw ArgumentNullException. The returned task is already complete because no device
        // call is made.
        this._favoriteListeningModeIds.UnionWith(listeningModeIds);
        return Task.CompletedTask;
    }

    private void OnListeningModeChanged(object sender, NotificationEventArgs<MozartListeningMode> e)
    {
        // The notification payload is converted and re-raised with this manager as the sender. The
        // null-conditional invoke does nothing when no handler is attached.
        ListeningModeChanged?.Invoke(this, e.Notification.Convert());
    }
}
