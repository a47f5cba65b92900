/*
 * Converts a Mozart preset from the device API into the app's PresetData, pulling actions, source,
 * content id, playlist URI and atmosphere settings out of the preset's action and scene lists. The
 * source is resolved in stages, and each later stage runs only while the result is still Unknown.
 * The stages are: the preset's declared source value, then the content id of the first
 * TriggerContent action, then the first Deezer flow, play-queue, radio or standby action. Only
 * SourcePreset actions become PresetActions. It also maps preset key strings to PresetKey values.
 */
using OneApp.Core.Models.Product.Action;
using OneApp.Core.Models.Product.Preset;
using OneApp.Mozart.Api.Extensions;
using OneApp.Sources.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Mozart.Helpers
{
    internal class PresetParser
    {
        /// <summary>
        /// These substrings are searched for in a TriggerContent content id to recognise radio and
        /// TV content.
        /// </summary>
        private const string RadioSourcePrefix = "netRadio://";
        private const string TVSourcePrefix = "tv://";

        public PresetData? ParseMozartPresetToPresetData(MozartPreset mozartPreset)
        {
            // A null preset yields null rather than a PresetData.
            if (mozartPreset == null)
            {
                return null;
            }

            // Each helper reads the same preset and shares no state, so the order of these calls
            // does not change the result.
            var presetActions = GetPresetActions(mozartPreset.ActionList);
            var presetSource = GetPresetSource(mozartPreset);
            var contentId = GetContentIdIfAny(mozartPreset);
            var playlistUri = GetPlaylistUriIfAny(mozartPreset);
            var atmosphereSettings = GetAtmosphereSettings(mozartPreset);
            // DefaultTitle falls back to an empty string when the preset has no content or its
            // label is null.
            return new PresetData(
                id: mozartPreset.Id,
                title: mozartPreset.Title,
                name: mozartPreset.Name,
                source: presetSource,
                contentId: contentId,
                playlistUri: playlistUri,
                atmosphereSettings: atmosphereSettings,
                presetActions: presetActions
            )
            {
                DefaultTitle = mozartPreset.Content?.Label ?? string.Empty
            };
        }

        /// <summary>
        /// Matching goes through ToLower and accepts both "presetN" and bare digits: "Preset2" and
        /// "2" both give Preset2, while "5", any other text or a null key give null.
        /// </summary>
        public PresetKey? ConvertToPresetKey(string? key)
        {
            return key?.ToLower() switch
            {
                "preset1" => PresetKey.Preset1,
                "preset2" => PresetKey.Preset2,
                "preset3" => PresetKey.Preset3,
                "preset4" => PresetKey.Preset4,
                "1" => PresetKey.Preset1,
                "2" => PresetKey.Preset2,
                "3" => PresetKey.Preset3,
                "4" => PresetKey.Preset4,
                _ => null
            };
        }

        private PresetSource GetPresetSource(MozartPreset mozartPreset)
        {
            var presetSource = ConvertMozartSourceToPresetSource(mozartPreset);
            if (presetSource == PresetSource.Unknown)
            {
                presetSource = ConvertTriggerContentToPresetSource(mozartPreset);
            }
            if (presetSource == PresetSource.Unknown)
            {
                presetSource = ConvertInnerActionListToPresetSource(mozartPreset);
            }
            return presetSource;
        }

        /// <summary>
        /// Prefers the ContentId of the first TriggerContent action, then the preset content URI.
        /// If neither is present, it returns an empty string.
        /// </summary>
        private string GetContentIdIfAny(MozartPreset mozartPreset) => mozartPreset.ActionList?.FirstOrDefault(x => x.Type == MozartActionType.TriggerContent)?.ContentId ?? mozartPreset.Content?.ContentUri ?? string.Empty;

        /// <summary>
        /// Takes the URI of the first action whose queue item has a non-empty URI, or an empty
        /// string if no action has one.
        /// </summary>
        private string GetPlaylistUriIfAny(MozartPreset mozartPreset) => mozartPreset.ActionList.FirstOrDefault(x => !string.IsNullOrEmpty(x.QueueItem?.Uri))?.QueueItem?.Uri ?? string.Empty;

        private AtmosphereSettings GetAtmosphereSettings(MozartPreset mozartPreset)
        {
            // Only the first ListeningMode action and the first Volume action are used. A missing
            // action, action list or scene list leaves the matching setting null.
            var listeningModeAction = mozartPreset?.ActionList?.FirstOrDefault(x => x.Type == MozartActionType.ListeningMode);
            var volumeAction = mozartPreset?.ActionList?.FirstOrDefault(x => x.Type == MozartActionType.Volume);
            return new AtmosphereSettings
            {
                ListeningModeId = listeningModeAction?.ListeningModeId,
                ListeningPositionIds = mozartPreset?.SceneList?.ToList(),
                Volume = volumeAction?.VolumeLevel
            };
        }

        private PresetSource ConvertMozartSourceToPresetSource(MozartPreset mozartPreset)
        {
            // The match is case-sensitive, so "AirPlay" falls to Unknown. Unlike the string
            // overload below, this mapping also recognises "tidal".
            PresetSource presetSource = mozartPreset?.Source?.Value switch
            {
                "airPlay" => PresetSource.Airplay,
                "bluetooth" => PresetSource.Bluetooth,
                "chromeCast" => PresetSource.Chromecast,
                "deezer" => PresetSource.Deezer,
                "tidal" => PresetSource.Tidal,
                "dlna" => PresetSource.Dlna,
                "generator" => PresetSource.Generator,
                "lineIn" => PresetSource.Line_in,
                "netRadio" => PresetSource.Internet_radio,
                "spdif" => PresetSource.Spdif,
                "spotify" => PresetSource.Spotify,
                "tv" => PresetSource.Tv,
                "unknown" => PresetSource.Unknown,
                "uriStreamer" => PresetSource.Uri_streamer,
                "wpl" => PresetSource.Wpl,
                "local" => PresetSource.Local_,
                _ => PresetSource.Unknown
            };

            // A declared Deezer source becomes Deezer_Flow when the first Deezer flow, play-queue,
            // radio or standby action in the list is a DeezerFlow. Any other result keeps Deezer.
            if (presetSource == PresetSource.Deezer)
            {
                var innerPresetSource = ConvertInnerActionListToPresetSource(mozartPreset);
                if (innerPresetSource == PresetSource.Deezer_Flow)
                {
                    presetSource = innerPresetSource;
                }
            }

            return presetSource;
        }

        private PresetSource ConvertTriggerContentToPresetSource(MozartPreset mozartPreset)
        {
            var triggerContent = mozartPreset?.ActionList?.FirstOrDefault(x => x.Type == MozartActionType.TriggerContent)?.ContentId ?? string.Empty;
            // Radio is tested before TV, so an id containing both prefixes is reported as
            // Internet_radio.
            if (triggerContent.Contains(RadioSourcePrefix))
            {
                return PresetSource.Internet_radio;
            }
            else if (triggerContent.Contains(TVSourcePrefix))
            {
                return PresetSource.Tv;
            }
            return PresetSource.Unknown;
        }

        private PresetSource ConvertInnerActionListToPresetSource(MozartPreset mozartPreset)
        {
            // Only the first action of these four types counts, so a list holding PlayQueue before
            // DeezerFlow yields Deezer.
            MozartAction? innerAction = mozartPreset?.ActionList?.FirstOrDefault(x =>
                x.Type == MozartActionType.DeezerFlow
                || x.Type == MozartActionType.PlayQueue
                || x.Type == MozartActionType.Radio
                || x.Type == MozartActionType.Standby
            );

            if (innerAction != null)
            {
                return innerAction.Type switch
                {
                    MozartActionType.DeezerFlow => PresetSource.Deezer_Flow,
                    MozartActionType.PlayQueue => PresetSource.Deezer,
                    MozartActionType.Radio => PresetSource.Internet_radio,
                    MozartActionType.Standby => PresetSource.Standby,
                    _ => PresetSource.Unknown
                };
            }

            return PresetSource.Unknown;
        }

        private List<PresetAction> GetPresetActions(MozartActionList actionList)
        {
            var presetActions = new List<PresetAction>();

            // Actions that GetPresetAction does not convert come back null and are skipped, so the
            // returned list can be empty.
            foreach (var action in actionList)
            {
                PresetAction presetAction = GetPresetAction(action);
                if (presetAction != null)
                {
                    presetActions.Add(presetAction);
                }
            }

            return presetActions;
        }

        /// <summary>
        /// Any Mozart action type not listed here throws; the only caller passes SourcePreset,
        /// which is mapped.
        /// </summary>
        private ActionType GetActionType(MozartActionType actionType)
        {
            return actionType switch
            {
                MozartActionType.ActivateSource => ActionType.ActivateSource,
                MozartActionType.AllStandby => ActionType.AllStandby,
                MozartActionType.ButtonShortPress => ActionType.ShortButtonPress,
                MozartActionType.DeezerFlow => ActionType.DeezerFlow,
                MozartActionType.Fallback => ActionType.Fallback,
                MozartActionType.ListeningMode => ActionType.ListeningMode,
                MozartActionType.PlayQueue => ActionType.PlayQueue,
                MozartActionType.Radio => ActionType.Radio,
                MozartActionType.SourcePreset => ActionType.SourcePreset,
                MozartActionType.SpeakerGroup => ActionType.SpeakerGroup,
                MozartActionType.Stand => ActionType.Stand,
                MozartActionType.Standby => ActionType.Standby,
                _ => throw new Exception("PresetActionType doesn't exist")
            };
        }

        /// <summary>
        /// Applied to SourcePreset actions, this uses the same case-sensitive names as the
        /// preset-level mapping but has no "tidal" entry, so "tidal" gives Unknown here.
        /// </summary>
        private PresetSource GetPresetSource(string source)
        {
            return source switch
            {
                "airPlay" => PresetSource.Airplay,
                "bluetooth" => PresetSource.Bluetooth,
                "chromeCast" => PresetSource.Chromecast,
                "deezer" => PresetSource.Deezer,
                "dlna" => PresetSource.Dlna,
                "generator" => PresetSource.Generator,
                "lineIn" => PresetSource.Line_in,
                "netRadio" => PresetSource.Internet_radio,
                "spdif" => PresetSource.Spdif,
                "spotify" => PresetSource.Spotify,
                "tv" => PresetSource.Tv,
                "unknown" => PresetSource.Unknown,
                "uriStreamer" => PresetSource.Uri_streamer,
                "wpl" => PresetSource.Wpl,
                "local" => PresetSource.Local_,
                _ => PresetSource.Unknown
            };
        }

        private PresetAction? GetPresetAction(MozartAction action)
        {
            // Only SourcePreset actions are converted; each carries its preset key and its source
            // mapped through the string overload. Every other action type returns null.
            if (action.Type == MozartActionType.SourcePreset)
            {
                return new PresetAction(GetActionType(action.Type))
                {
                    PresetKey = action.PresetKey,
                    Source = GetPresetSource(action.Source.Value)
                };
            }
            return null;
        }
    }
}
