/*
 * Builds listening modes for Mozart products from tone-touch settings. Both public overloads
 * create a MozartListeningMode through one private builder, then call Convert on it to return a
 * ListeningMode. The builder always sets ambience from z and the tone-touch axes from x and y. It
 * adds directivity and each sound feature only when a value is present, and attaches a single
 * trigger that holds the PowerLink preset. Features that are absent are never assigned on the
 * feature object.
 */
using Newtonsoft.Json.Linq;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Extensions;
using OneApp.Mozart.Extensions;
using OneApp.Sources.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace OneApp.Mozart.Helpers
{
    public class MozartToneTouchHelper
    {
        /// <summary>
        /// Every mode value comes from the preset; only the id and name come from the caller.
        /// </summary>
        public static ListeningMode CreateMozartListeningMode(int id, string name, ToneTouchPresets preset)
        {
            return MozartListeningMode(id, preset.PowerLinkPreset, name, preset.X, preset.Y, preset.Z, preset.Direction, preset.MozartSoundFeatures, preset.IsMultiChannel).Convert();
        }

        /// <summary>
        /// multichannel defaults to true, so callers that omit it get the Multichannel role.
        /// </summary>
        public static ListeningMode CreateMozartListeningMode(int id, int powerLinkPreset, string name, float x, float y, float z, DirectivityState directivityState, MozartSoundFeatures? soundFeatures, bool multichannel = true)
        {
            return MozartListeningMode(id, powerLinkPreset, name, x, y, z, directivityState, soundFeatures, multichannel).Convert();
        }

        private static MozartListeningMode MozartListeningMode(int id, int powerLinkPreset, string name, float x, float y, float z, DirectivityState directivityState, MozartSoundFeatures? soundFeatures, bool multichannel = true)
        {
            var mozartListeningModeFeatures = new MozartListeningModeFeatures
            {
                Ambience = new MozartAmbience { Value = z },
                ToneTouch = new MozartToneTouch
                {
                    X = new MozartToneTouchType { Value = x },
                    Y = new MozartToneTouchType { Value = y }
                }
            };
            // Unknown directivity leaves Directivity unassigned rather than converting it.
            if (directivityState != DirectivityState.Unknown)
            {
                mozartListeningModeFeatures.Directivity = new MozartDirectivity
                {
                    Value = directivityState.ToMozartDirectivity()
                };
            }
            // A null soundFeatures skips this whole block. Inside it, each feature is copied only
            // when it is non-null, and a present value is cast to int with no range check.
            if(soundFeatures != null)
            {
                if (soundFeatures.Balance!= null)
                {
                    mozartListeningModeFeatures.Balance = new MozartBalance { Value = (int)soundFeatures.Balance };
                }
                if (soundFeatures.Fader != null)
                {
                    mozartListeningModeFeatures.Fader = new MozartFader { Value = (int)soundFeatures.Fader };
                }

                if (soundFeatures.SpatialSurround != null)
                {
                    mozartListeningModeFeatures.SpatialSurround = new MozartSpatialSurround { Value = (int)soundFeatures.SpatialSurround };
                }

                if (soundFeatures.SpatialHeight != null)
                {
                    mozartListeningModeFeatures.SpatialHeight = new MozartSpatialHeight { Value = (int)soundFeatures.SpatialHeight };
                }
                if (soundFeatures.SpatialWidth != null)
                {
                    mozartListeningModeFeatures.SpatialWidth = new MozartSpatialWidth { Value = (int)soundFeatures.SpatialWidth };
                }
                if (soundFeatures.SpatialEnvelopment != null)
                {
                    mozartListeningModeFeatures.SpatialEnvelopment = new MozartSpatialEnvelopment { Value = (int)soundFeatures.SpatialEnvelopment };
                }
                if (soundFeatures.Compression != null)
                {
                    // Compression codes map 0 to Off, 1 to Medium and 2 to Maximum; any other
                    // number, such as 5 or -1, also falls back to Off.
                    MozartCompressionValue mozartCompressionValue = (int)soundFeatures.Compression switch
                    {
                        0 => MozartCompressionValue.Off,
                        1 => MozartCompressionValue.Medium,
                        2 => MozartCompressionValue.Maximum,
                        _ => MozartCompressionValue.Off
                    };
                    mozartListeningModeFeatures.Compression = new MozartCompression { Value = mozartCompressionValue };
                }

                if (soundFeatures.BaseManagementEnabled != null)
                {
                    // BaseManagementEnabled feeds BassManagement: true gives On and false gives
                    // Off.
                    bool baseManagementEnabled = (bool)soundFeatures.BaseManagementEnabled;
                    mozartListeningModeFeatures.BassManagement = new MozartBassManagement
                    {
                        Value = baseManagementEnabled ? MozartBassManagementValue.On : MozartBassManagementValue.Off
                    };
                }
            }

            // When multichannel is false, the mode gets the SoundWaveSoloCompatibility role
            // instead of Multichannel.
            return 
                new MozartListeningMode
                {
                    Features = mozartListeningModeFeatures,
                    Triggers = new List<MozartListeningModeTrigger>
                    {
                        new MozartListeningModeTrigger
                        {
                            // This PowerLink preset number is the mode's only trigger.
                            PowerLinkPreset = powerLinkPreset
                        }
                    },
                    Name = name,
                    Role = multichannel ? MozartListeningModeRole.Multichannel : MozartListeningModeRole.SoundWaveSoloCompatibility,
                    Id = id,
                };
        }
    }
}
