/*
 * Maps a sound feature's string key to how it is shown: the control type that edits it, its label,
 * its description and the section it is grouped under. The three per-key switches recognise the
 * same sixteen keys and throw ArgumentOutOfRangeException for any other key. A new key must
 * therefore be added to each switch, and to GetGroupedSoundFeatures if it should appear in a
 * section. Descriptions try an EZ4-specific table first and fall back to the shared one. Two
 * extension methods translate range option strings between their device spelling and a display
 * spelling.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OneApp.Application.Factories;
using OneApp.Application.Models.Products.ListeningModes;
using OneApp.Application.ViewModels.Products.ListeningModes;
using OneApp.Application.Views.Settings.Products.ListeningModes;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Strings;

namespace OneApp.Application.Helpers
{
    public static class ListeningModeSoundFeatureMapping
    {
        /// <summary>
        /// Chooses the control that edits a feature. SettingsSlider is used for balance, fader,
        /// both toneTouch axes and ambience. AmazingSlider is used for spatialEnvelopment,
        /// spatialHeight, spatialSurround, spatialWidth, advancedBeamforming and speechEnhance.
        /// Switch is used only for bassManagement. Select is used for compression,
        /// spatialProcessing, directivity and speakerPreset.
        /// </summary>
        public static ListeningModeSoundFeatureViewType GetSoundFeatureViewType(string soundFeatureName)
        {
            // Matching is exact and case-sensitive, so "Balance" falls to the default branch and
            // throws. A null key matches no case and also throws.
            switch (soundFeatureName)
            {
                case "balance":
                    return ListeningModeSoundFeatureViewType.SettingsSlider;
                case "bassManagement":
                    return ListeningModeSoundFeatureViewType.Switch;
                case "compression":
                    return ListeningModeSoundFeatureViewType.Select;
                case "fader":
                    return ListeningModeSoundFeatureViewType.SettingsSlider;
                case "spatialEnvelopment":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "advancedBeamforming":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "spatialHeight":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "spatialProcessing":
                    return ListeningModeSoundFeatureViewType.Select;
                case "spatialSurround":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "spatialWidth":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "speechEnhance":
                    return ListeningModeSoundFeatureViewType.AmazingSlider;
                case "toneTouchX":
                    return ListeningModeSoundFeatureViewType.SettingsSlider;
                case "toneTouchY":
                    return ListeningModeSoundFeatureViewType.SettingsSlider;
                case "ambience":
                    return ListeningModeSoundFeatureViewType.SettingsSlider;
                case "directivity":
                    return ListeningModeSoundFeatureViewType.Select;
                case "speakerPreset":
                    return ListeningModeSoundFeatureViewType.Select;
                default:
                    // The key is passed as the exception's parameter name, so the unrecognised key
                    // itself appears in the exception message.
                    throw new ArgumentOutOfRangeException(soundFeatureName, "Sound feature type isn't in ListeningModeSoundFeatureMapping switch");
            }
        }

        /// <summary>
        /// Returns the label resource for a key. Several keys reuse general labels rather than
        /// listening-mode ones: for example, advancedBeamforming shows the SpatialEnhancement text
        /// and spatialSurround shows the GenericSurround text.
        /// </summary>
        public static string GetFeatureTranslation(string soundFeatureName)
        {
            switch (soundFeatureName)
            {
                case "balance":
                    return FeatureResources.ProductSoundBalanceLabel;
                case "bassManagement":
                    return FeatureResources.AdvancedListeningModeDynamicBassManagement;
                case "compression":
                    return FeatureResources.AdvancedListeningModeDynamicCompression;
                case "fader":
                    return FeatureResources.AdvancedListeningModeSpatialFader;
                case "spatialEnvelopment":
                    return FeatureResources.AdvancedListeningModeSpatialEnvelopment;
                case "advancedBeamforming":
                    return FeatureResources.SpatialEnhancement;
                case "spatialHeight":
                    return FeatureResources.AdvancedListeningModeSpatialHeight;
                case "spatialProcessing":
                    return FeatureResources.GeneralProcessingWithoutDots;
                case "spatialSurround":
                    return FeatureResources.GenericSurround;
                case "spatialWidth":
                    return FeatureResources.AdvancedListeningModeSpatialWidth;
                case "speechEnhance":
                    return FeatureResources.AdvancedListeningModeToneControlSpeechEnhancement;
                case "toneTouchX":
                    return FeatureResources.AdvancedListeningModeFrequencyTilt;
                case "toneTouchY":
                    return FeatureResources.AdvancedListeningModeToneControlSoundEnhancement;
                case "ambience":
                    return FeatureResources.GeneralAmbience;
                case "directivity":
                    return FeatureResources.GeneralDirectivity;
                case "speakerPreset":
                    return FeatureResources.ListeningPositionPresetSpeakerPresetText;
                default:
                    throw new ArgumentOutOfRangeException(soundFeatureName, "Sound feature type isn't in ListeningModeSoundFeatureMapping switch");
            }
        }

        /// <summary>
        /// Builds a new dictionary and new lists on each call, so a caller can modify the result
        /// without affecting later calls. The keys are section heading resource strings, and each
        /// list keeps its keys in the order written. ambience is recognised by the other methods
        /// but belongs to no section, so it is never returned here.
        /// </summary>
        public static Dictionary<string, List<string>> GetGroupedSoundFeatures()
        {
            return new Dictionary<string, List<string>>
            {
                {
                    FeatureResources.AdvancedListeningModeToneControl,
                    new List<string>
                    {
                        "toneTouchX",
                        "toneTouchY",
                        "speechEnhance",
                        "bassManagement",
                        "compression"
                    }
                },
                {
                    FeatureResources.AdvancedListeningModeSpatialControl,
                    new List<string>
                    {
                        "spatialProcessing",
                        "balance",
                        "fader",
                        "advancedBeamforming",
                        "spatialSurround",
                        "spatialHeight",
                        "spatialWidth",
                        "spatialEnvelopment"
                    }
                },
                {
                    FeatureResources.ProductControlSoundSettings,
                    new List<string>
                    {
                        "directivity",
                        "speakerPreset"
                    }
                },
            };
        }

        /// <summary>
        /// Public entry point for descriptions. For the EZ4 type, the EZ4 table is tried first; for
        /// any other type, or when that table yields null, the shared table is used with the
        /// product's family name for formatting. Example: EZ4 with "spatialWidth" gets the EZ4
        /// width text, but EZ4 with "speechEnhance" gets null from the EZ4 table and falls back to
        /// the shared speech-enhancement text.
        /// </summary>
        public static string GetSoundFeatureDescription(string name, ProductType productType = null)
        {
            string soundFeatureDescription = null;

            // The ?. combined with == true makes a null productType skip the EZ4 branch instead of
            // throwing.
            if (productType?.Equals(ProductTypeFactory.AllProducts.EZ4) == true)
            {
                soundFeatureDescription = GetEZ4SoundFeatureDescription(name);
            }

            // Passing three arguments selects the private overload below rather than this method,
            // so there is no recursion. productType?.FamilyName is null when no type was given.
            return soundFeatureDescription
                   ?? GetSoundFeatureDescription(name, productType?.FamilyName, productType);
        }

        /// <summary>
        /// Rewrites the list in place and returns the same instance, so the caller's own list is
        /// changed as well. Entries without a display form are left as they are.
        /// </summary>
        public static List<string> ConvertRangeToUIFriendly(this List<string> options)
        {
            for (var i = 0; i < options.Count; i++)
            {
                options[i] = ConvertRangeOptionToUI(options[i]);
            }

            return options;
        }

        /// <summary>
        /// Turns the device spellings "Trueimage" and "Dolbymode" into spaced display text. Any
        /// other value, including null, passes through unchanged.
        /// </summary>
        public static string ConvertRangeOptionToUI(this string option)
        {
            return option switch
            {
                "Trueimage" => "True Image",
                "Dolbymode" => "Dolby Mode",
                _ => option,
            };
        }

        /// <summary>
        /// Reverses ConvertRangeOptionToUI for the same two values, so a value taken from the UI
        /// can be sent back in its device spelling. Matching is exact, so "true image" stays
        /// unchanged.
        /// </summary>
        public static string ConvertRangeOptionFromUI(this string option)
        {
            return option switch
            {
                "True Image" => "Trueimage",
                "Dolby Mode" => "Dolbymode",
                _ => option
            };
        }

        /// <summary>
        /// Has entries for only seven spatial keys. Every other key, such as advancedBeamforming or
        /// speechEnhance, yields null, and the caller then falls back to the shared descriptions.
        /// </summary>
        private static string GetEZ4SoundFeatureDescription(string name)
        {
            return name switch
            {
                "balance" => FeatureResources.AdvancedListeningModeSpatialBalanceEZ4Description,
                "fader" => FeatureResources.AdvancedListeningModeSpatialFaderEZ4Description,
                "spatialEnvelopment" => FeatureResources.AdvancedListeningModeSpatialEnvelopmentEZ4Description,
                "spatialHeight" => FeatureResources.AdvancedListeningModeSpatialHeightEZ4Description,
                "spatialProcessing" => FeatureResources.AdvancedListeningModeProcessingEZ4Description,
                "spatialSurround" => FeatureResources.AdvancedListeningModeSpatialSurroundEZ4Description,
                "spatialWidth" => FeatureResources.AdvancedListeningModeSpatialWidthEZ4Description,
                _ => null
            };
        }

        /// <summary>
        /// Shared description table. productTypeName is used only as the SafeFormat argument for
        /// the directivity text, and productType is used only for the Jalnoro_A5 comparison.
        /// Unknown keys throw in the same way as the other switches.
        /// </summary>
        private static string GetSoundFeatureDescription(string name, string productTypeName = null, ProductType productType = null)
        {
            switch (name)
            {
                case "balance":
                    return FeatureResources.AdvancedListeningModeSpatialBalanceDescription;
                case "bassManagement":
                    return FeatureResources.AdvancedListeningModeDynamicBassManagementDescription;
                case "compression":
                    return FeatureResources.AdvancedListeningModeDynamicCompressionDescription;
                case "fader":
                    return FeatureResources.AdvancedListeningModeSpatialFaderDescription;
                case "spatialEnvelopment":
                    return FeatureResources.AdvancedListeningModeSpatialEnvelopmentDescription;
                case "advancedBeamforming": 
                    return FeatureResources.SpatialEnhancementDescription;
                case "spatialHeight":
                    return FeatureResources.AdvancedListeningModeSpatialHeightDescription;
                case "spatialProcessing":
                    return FeatureResources.AdvancedListeningModeProcessingDescription;
                case "spatialSurround":
                    return FeatureResources.AdvancedListeningModeSpatialSurroundDescription;
                case "spatialWidth":
                    return FeatureResources.AdvancedListeningModeSpatialWidthDescription;
                case "speechEnhance":
                    return FeatureResources.AdvancedListeningModeToneControlSpeechEnhancementDescription;
                case "toneTouchX":
                    return FeatureResources.AdvancedListeningModeFrequencyTiltDescription;
                case "toneTouchY":
                    return FeatureResources.AdvancedListeningModeToneControlSoundEnhancementDescription;
                case "ambience":
                    return FeatureResources.GeneralAmbience;
                case "directivity":
                    // Only Jalnoro_A5 gets its own directivity text. Every other product,
                    // including a null type, gets the Zaldelio28 text, formatted with the family
                    // name.
                    if (ProductTypeFactory.AllProducts.Jalnoro_A5.Equals(productType))
                    {
                        return FeatureResources.AdvancedListeningModeDirectivityJalnoroA5.SafeFormat(productTypeName);
                    }

                    return FeatureResources.AdvancedListeningModeDirectivityZaldelio28.SafeFormat(productTypeName);
                case "speakerPreset":
                    return FeatureResources.SpeakerPresetTvNumberSubtitle;
                default:
                    throw new ArgumentOutOfRangeException(name, "Sound feature type isn't in ListeningModeSoundFeatureMapping switch");
            }
        }
    }
}
