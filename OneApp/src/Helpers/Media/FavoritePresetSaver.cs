/*
 * Turns a favorite selection into a preset on a product by calling one of the product preset
 * manager's setters. Which setter runs depends on whether an item id or a source preset was given,
 * and then on the selection type. Every setter reports success as a bool. A false result is logged
 * and raises one alert notification, so callers get neither an exception nor a return value. The
 * music manager supplies the playlist provider, and the data retriever supplies the Deezer user id
 * for Action presets.
 */
using OneApp.Core.Data.StaticData;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Favourite;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;

namespace OneApp.Helpers.Media
{
    public class FavoritePresetSaver
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("FavoritePresetSaver");

        private readonly FavoriteDataRetriever _favoriteDataRetriever;
        /// <summary>
        /// Both managers are Lazy, so they are resolved only when a branch first reads .Value: the
        /// notification manager on a failure, the music manager only for playlist presets.
        /// </summary>
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<INewMusicManager> _newMusicManager;

        public FavoritePresetSaver(FavoriteDataRetriever favoriteDataRetriever, Lazy<INotificationManager> notificationManager, Lazy<INewMusicManager> musicManager)
        {
            _favoriteDataRetriever = favoriteDataRetriever;
            _notificationManager = notificationManager;
            _newMusicManager = musicManager;
        }
        /// <summary>
        /// An item id takes priority over sourcePreset; sourcePreset is used only when
        /// selectedItemId is null.
        /// </summary>
        public async Task SavePresetAsync(IProduct product, string? selectedItemId, FavoriteSelectionTypes selectionType, AtmosphereSettings atmosphereSettings, int presetNumber, string presetName, PresetAction? sourcePreset)
        {
            // With neither an item nor a source preset, the slot is filled with an empty preset.
            if (selectedItemId == null && sourcePreset == null)
            {
                if (!await product.PresetManager.SetNoContentPresetAsync(presetNumber, presetName, atmosphereSettings))
                {
                    _logger.Info("Failed setting NoContent as preset");
                    DisplayFailingAlert();
                }
                return;
            }

            // Reached only when there is no item id, so a source preset supplied together with an
            // item id is ignored.
            if (selectedItemId == null && sourcePreset != null)
            {
                if (!await product.PresetManager.SetActionPresetAsync(presetNumber, presetName, sourcePreset, atmosphereSettings))
                {
                    _logger.Info("Failed setting Source preset as preset");
                    DisplayFailingAlert();
                }
                return;
            }

            if (selectedItemId != null && selectionType == FavoriteSelectionTypes.FavoriteRadio)
            {
                selectedItemId = selectedItemId.Replace("netRadio://", string.Empty);
            }

            // Both null-id cases have already returned, so selectedItemId is non-null here and the
            // fallback never applies.
            string presetId = selectedItemId ?? string.Empty;

            // A selection type not handled below leaves the preset unchanged and raises no alert.
            switch (selectionType)
            {
                case FavoriteSelectionTypes.FavoriteRadio:
                    if (!await product.PresetManager.SetNetRadioPresetAsync(presetNumber, presetId, presetName, atmosphereSettings))
                    {
                        _logger.Info("Failed setting radio as preset");
                        DisplayFailingAlert();
                    }
                    break;
                case FavoriteSelectionTypes.FavoritePlaylist:
                    // The provider is whichever music provider is selected at the moment of
                    // saving.
                    if (!await product.PresetManager.SetPlaylistPresetAsync(presetNumber, presetId, presetName, _newMusicManager.Value.SelectedMusicProvider, atmosphereSettings))
                    {
                        _logger.Info("Failed setting playlist as preset");
                        DisplayFailingAlert();
                    }
                    break;
                case FavoriteSelectionTypes.Source:
                    if (!await product.PresetManager.SetSourcePresetAsync(presetNumber, presetId, presetName, atmosphereSettings))
                    {
                        _logger.Info("Failed setting source as preset");
                        DisplayFailingAlert();
                    }
                    break;
                case FavoriteSelectionTypes.Action:
                    // An Action preset is stored as a flow preset keyed by the Deezer user's id,
                    // so it needs that user to be fetched first.
                    DeezerUser? deezerUser = await _favoriteDataRetriever.GetDeezerUserAsync();
                    if (deezerUser?.Id is { } userId)
                    {
                        if (!await product.PresetManager.SetFlowPresetAsync(presetNumber, userId.ToString(), presetName, atmosphereSettings))
                        {
                            _logger.Info("Failed setting action as preset");
                            DisplayFailingAlert();
                        }
                    }
                    else
                    {
                        _logger.Info("Failed getting user, and therefore could ");
                        DisplayFailingAlert();
                    }
                    break;
                case FavoriteSelectionTypes.Standby:
                    // If the product has no preset manager, nothing is saved and no alert is
                    // shown.
                    IProductPresetManager? presetManager = product?.PresetManager;
                    if (presetManager != null)
                    {
                        if (!await presetManager.SetStandbyPresetAsync(presetNumber, presetName, atmosphereSettings))
                        {
                            _logger.Info("Failed setting standby as preset");
                            DisplayFailingAlert();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the same generic failure alert for every preset type; the specific cause is only
        /// in the log.
        /// </summary>
        private void DisplayFailingAlert()
        {
            var notificationMessage = new NotificationMessage(FeatureResources.FavouritePresetFailed, NotificationType.Alert);
            _notificationManager.Value.ShowNotification(notificationMessage);
        }
    }
}
