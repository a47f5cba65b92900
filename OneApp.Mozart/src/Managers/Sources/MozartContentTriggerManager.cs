/*
 * Reads and edits the product's content triggers and also reports TV integration and the active
 * content. GetContentTriggersAsync fetches the triggers and then refreshes the cached scene map
 * before converting each entry. This order lets CreateContentTriggerItem resolve each trigger's
 * listening position against scenes read in that same call. ModifyContentTriggerAsync works in the
 * other direction, turning optional settings into a scene list and an ordered action list for one
 * trigger. The TV integration flag read from product state is cached for callers that ask for the
 * cached value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Bluetooth;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Info;
using OneApp.Mozart.Api.ListeningPosition;
using OneApp.Mozart.Api.Source;

namespace OneApp.Mozart.Managers.Sources
{
    internal class MozartContentTriggerManager : IProductContentTriggerManager
    {
        MozartContentTriggerApi _contentTriggerApi;
        MozartSceneApi _scenesApi;
        MozartInfoApi _infoApi;
        private static readonly ILogger Logger = LoggerFactory.CreateLogger("MozartContentTriggerManager");

        public MozartContentTriggerManager(MozartApi api)
        {
            _contentTriggerApi = api.ContentTriggerApi;
            _scenesApi = api.SceneApi;
            _infoApi = api.InfoApi;
        }

        /// <summary>
        /// Scene map keyed by scene id string. It is replaced on each successful
        /// GetContentTriggersAsync and read by CreateContentTriggerItem. While it is null, no
        /// listening position is resolved.
        /// </summary>
        IDictionary<string, MozartScene> _scenes;

        public async Task<List<ContentTriggerItem>> GetContentTriggersAsync()
        {
            MozartResponse<IDictionary<string, MozartContentTriggerObject>> response = await _contentTriggerApi.GetContentTriggersAsync();
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to get scenes: {response.ResponseError}");
                return new List<ContentTriggerItem>();
            }

            _scenes = await _scenesApi.GetScenesAsync();
            // Each entry is converted on its own. One that throws becomes an empty
            // ContentTriggerItem instead of aborting the whole list.
            return response.Result.Select(x => CreateContentTriggerItem(x)).ToList();
        }

        public async Task<Dictionary<string, string>> GetContentAsync(string startWith = "")
        {
            MozartResponse<IDictionary<string, MozartContentItem>> response = await _contentTriggerApi.GetContentAsync(startWith);
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Failed to get scenes: {response.ResponseError}");
                return new Dictionary<string, string>();
            }

            return ConvertContents(response.Result);
        }

        /// <summary>
        /// Cached TV integration flag: null until a product-state read succeeds, then the result of
        /// the last successful read.
        /// </summary>
        bool? _isLgIntegrated;

        public async Task<bool> ModifyContentTriggerAsync(string uri, string label, string listeningPositionId, int? listeningModeId, int? volumeLevel, double? sourceGain, string directivity)
        {
            // Both uri and label are required; if either is missing, the method returns false
            // without calling the API.
            if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(label))
            {
                return false;
            }

            MozartContentTriggerObject modifyContentTrigger = new MozartContentTriggerObject();
            modifyContentTrigger.Label = label;

            // A non-empty position id always creates a SceneList. If the id is not a valid Guid,
            // the list stays empty and is still sent.
            if (!string.IsNullOrEmpty(listeningPositionId))
            {
                modifyContentTrigger.SceneList = new MozartSceneList();
                if (Guid.TryParse(listeningPositionId, out Guid id))
                {
                    modifyContentTrigger.SceneList.Add(id);
                }
                else
                {
                    Logger.Warn("Unable to convert string to guid");
                }
            }

            if (listeningModeId != null)
            {
                // When present, the listening-mode action is always first in the list. The later
                // options use ??= so they append to the same list.
                modifyContentTrigger.ActionList = new MozartActionList();
                MozartAction action = new MozartAction() { Type = MozartActionType.ListeningMode, ListeningModeId = listeningModeId.Value };
                modifyContentTrigger.ActionList.Add(action);
            }

            if (volumeLevel != null)
            {
                modifyContentTrigger.ActionList ??= new MozartActionList();
                MozartAction action = new MozartAction() { Type = MozartActionType.Volume, VolumeLevel = volumeLevel };
                modifyContentTrigger.ActionList.Add(action);
            }

            if (sourceGain != null)
            {
                double gain = sourceGain.GetValueOrDefault();
                modifyContentTrigger.ActionList ??= new MozartActionList();
                string source = uri.Split("://").FirstOrDefault();
                MozartAction action = new MozartAction() 
                { 
                    Type = MozartActionType.SourceGain, 
                    GainDb = gain,
                    Source = new MozartSourceTypeEnum() { Value = source }
                };
                modifyContentTrigger.ActionList.Add(action);
            }

            // Checked only against null, so an empty directivity string still adds a SoundProfile
            // action.
            if (directivity != null)
            {
                modifyContentTrigger.ActionList ??= new MozartActionList();
                string source = uri.Split("://").FirstOrDefault();
                // The profile is stored under the key "shape". CreateContentTriggerItem reads back
                // the Directivity of the first entry, whatever its key.
                MozartAction action = new MozartAction()
                {
                    Type = MozartActionType.SoundProfile,
                    SoundProfile = new Dictionary<string, MozartActionSoundProfile>()
                    {
                        { "shape", new MozartActionSoundProfile()
                            {
                                Directivity = directivity,
                            }
                        }
                    },
                    Source = new MozartSourceTypeEnum() { Value = source }
                };
                modifyContentTrigger.ActionList.Add(action);
            }

            // All supplied options are sent in one update. Options passed as null are simply
            // absent from the object.
            MozartEmptyResponse response = await _contentTriggerApi.UpdateContentTriggerAsync(uri, modifyContentTrigger);
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Something went wrong when updating the content trigger {response.ResponseError}");
                return false;
            }

            return true;
        }

        public async Task<bool> ResetContentTriggerAsync(string uri)
        {
            MozartEmptyResponse response = await _contentTriggerApi.ResetContentTriggerAsync(uri);
            if (!response.IsSuccessful)
            {
                Logger.Warn($"Something went wrong when resetting the content trigger {response.ResponseError}");
                return false;
            }

            return true;
        }

        public async Task<bool> IsLgIntegratedAsync(bool useCachedValue = false)
        {
            // The cache is used only when the caller asks for it and a value has already been
            // stored; otherwise the product state is read again.
            if (useCachedValue && _isLgIntegrated.HasValue)
            {
                return _isLgIntegrated.Value;
            }

            MozartResponse<MozartProductState> response = await _infoApi.GetProductStateAsync();
            if (response?.IsSuccessful == true)
            {
                // Set only from a successful response. The flag is true only when the TV
                // integration value equals Lge, so a missing Tv or Integration section gives
                // false.
                _isLgIntegrated = response.Result.Tv?.Integration?.Value == MozartTvIntegrationTypesValue.Lge;
                Logger.Info($"TV integration Value {response.Result.Tv?.Integration?.Value}");
            }
            // After a failed read, this returns the last cached flag, or false if no read has
            // succeeded yet.
            return _isLgIntegrated.GetValueOrDefault();
        }

        public async Task<bool> TriggerContentAsync(string contentId)
        {
            MozartEmptyResponse response = await _contentTriggerApi.TriggerContentAsync(contentId);
            if (response != null && !response.IsSuccessful)
            {
                Logger.Warn("Something went wrong, when triggering contentId: " + contentId);
            }

            return response.IsSuccessful;
        }

        public async Task<ContentTriggerItemWithId> GetActiveContentAsync()
        {
            MozartResponse<MozartContentItemWithId> response = await _contentTriggerApi.GetActiveContentAsync();
            if (response.IsSuccessful)
            {
                // Only the Id of the active content is carried over; a failed read returns null.
                return new ContentTriggerItemWithId()
                {
                    Id = response.Result.Id,
                };
            }
            return null;
        }

        private ContentTriggerItem CreateContentTriggerItem(KeyValuePair<string, MozartContentTriggerObject> contentTrigger)
        {
            try
            {
                string scene = null;
                MozartScene sceneObject = null;
                // The listening position is the first scene id whose scene is in the cached map
                // and is tagged "listeningposition". Any later scenes in the list are ignored.
                foreach (var sceneItem in contentTrigger.Value.SceneList)
                {
                    if (_scenes?.TryGetValue(sceneItem.ToString(), out sceneObject) == true &&
                        sceneObject?.Tags?.Contains("listeningposition") == true)
                    {
                        scene = sceneItem.ToString();
                        Logger.Debug(() => "resovled content trigger scene as " + sceneObject.Label);
                        break;
                    }
                }

                string orignalTitle = DetermineInputName(contentTrigger);
                // A label equal to OriginalLabel is treated as unchanged and replaced by the
                // display name from DetermineInputName. A differing label is shown as is.
                // string.Compare here is case-sensitive, so "TV" and "tv" count as different. A
                // missing Available value counts as available.
                ContentTriggerItem contentTriggerItem = new ContentTriggerItem()
                {
                    Id = contentTrigger.Key,
                    Title = string.Compare(contentTrigger.Value.Label, contentTrigger.Value.OriginalLabel) == 0 ? orignalTitle : contentTrigger.Value.Label,
                    OriginalTitle = orignalTitle,
                    Categories = contentTrigger.Value.Categories.Select(x => x.ToString()).ToList(),
                    Available = contentTrigger.Value.Available ?? true
                };
                // Each setting comes from the first action of its type; later duplicates in
                // ActionList are ignored.
                var volume = contentTrigger.Value.ActionList.FirstOrDefault(x => x.Type == MozartActionType.Volume);
                if (volume != null)
                {
                    contentTriggerItem.VolumeLevel = volume.VolumeLevel;
                }
                var gain = contentTrigger.Value.ActionList.FirstOrDefault(x => x.Type == MozartActionType.SourceGain);
                if (gain != null)
                {
                    contentTriggerItem.SourceGain = gain.GainDb;
                }
                var soundProfile = contentTrigger.Value.ActionList.FirstOrDefault(x => x.Type == MozartActionType.SoundProfile);
                if (soundProfile != null && soundProfile.SoundProfile.Count > 0)
                {
                    contentTriggerItem.Directivity = soundProfile.SoundProfile.FirstOrDefault().Value?.Directivity;
                }
                if (scene != null)
                {
                    contentTriggerItem.ListeningPositionId = scene;
                }
                // Speaker group and listening mode are found by which id is set, not by action
                // type. Both get fixed placeholder titles.
                var speakerGroup = contentTrigger.Value.ActionList.FirstOrDefault(x => x.SpeakerGroupId != null);
                if (speakerGroup != null)
                {
                    contentTriggerItem.SpeakerGroup = new ContentTriggerSpeakerGroupItem()
                    {
                        Id = speakerGroup.SpeakerGroupId.ToString(),
                        Title = "Speaker group"
                    };
                }
                var listeningMode = contentTrigger.Value.ActionList.FirstOrDefault(x => x.ListeningModeId != null);
                if (listeningMode != null)
                {
                    contentTriggerItem.ListeningMode = new ContentTriggerListningModeItem()
                    {
                        Id = listeningMode.ListeningModeId.ToString(),
                        Title = "listening mode"
                    };
                }

                return contentTriggerItem;

            }
            catch (System.Exception _)
            { }

            // Reached only when an exception was swallowed, for example one thrown by a null list.
            // An empty item with no Id is returned in place of the trigger.
            return new ContentTriggerItem();
        }

        private string DetermineInputName(KeyValuePair<string, MozartContentTriggerObject> contentTrigger)
        {
            // Original labels with the known prefixes get fixed display names; all other labels
            // pass through unchanged. A null OriginalLabel fails the string type pattern and
            // returns null.
            return contentTrigger.Value.OriginalLabel switch
            {
                string label when label.DoesStartWith("spotify") => "Spotify",
                string label when label.DoesStartWith("networklink") => "Dranolor Multiroom",
                _ => contentTrigger.Value.OriginalLabel
            };
        }

        private Dictionary<string, string> ConvertContents(IDictionary<string, MozartContentItem> result) 
        {
            // Inverts the map so that each content URI points to its content key. A duplicate or
            // null ContentUri makes ToDictionary throw.
            return result.ToDictionary(x => x.Value.ContentUri, x =>x.Key);
        }
    }
}
