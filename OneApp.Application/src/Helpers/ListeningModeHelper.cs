/*
 * Reads, creates, edits, resets and activates listening modes on a product. Most public calls pick
 * one of two back ends. When the product's sound capabilities report
 * HasMozartListeningModesOnProduct for its software version, the work goes to
 * product.ListeningMode; otherwise it goes to the IToneTouchManager service, whose presets are
 * converted to and from ListeningMode objects. Values read from the product are reshaped for
 * display: string options go to UI form, ranges are merged in from feature settings or tone-touch
 * limits, and toneTouchX/Y are multiplied by ten under HasMozartToneTouch1To10. Writes run the
 * reverse conversions first, then mirror the change to any secondaries after the primary.
 */
using System.Diagnostics;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.Products.ListeningModes;
using OneApp.Application.Services;
using OneApp.Application.ViewModels.Products.ProductControl.ListeningModes;
using OneApp.Dratedex.Providers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.Sound.SoundFeatures;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Providers;

namespace OneApp.Application.Helpers;

/// <summary>
/// The class keeps no state besides the logger. Many members are extension methods on
/// ListeningMode, its feature list or ProductType. The private Merge*, Set*To* and Create* members
/// are the conversion steps that the public methods chain together.
/// </summary>
public static class ListeningModeHelper
{
    /// <summary>
    /// Used only by SanitizeValue, to report a feature that has no range to clamp against.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ListeningModeHelper));

    //Active
    public static async Task SetActiveListeningModeAsync(this ListeningMode listeningMode, IProduct product, List<IProduct>? secondaries = null)
    {
        // The primary's activation is awaited before any secondary starts; the secondaries are
        // then switched concurrently. On the other branch the mode is converted to a tone-touch
        // preset and selected on the primary only, so secondaries are not used there.
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            await product.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id);

            if (secondaries != null)
            {
                await Task.WhenAll(secondaries.Select(s => s.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id)));
            }
        }
        else
        {
            IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();

            // The converted preset may be null and is passed on unchanged. The manager's result is
            // discarded, so this method reports no success or failure.
            ToneTouchPresets? preset = ToneTouchToListeningModeHelper.ConvertToToneTouchPreset(listeningMode);

            _ = await toneTouchManager.SetSelectedPresetAsync(product, preset);
        }
    }

    //Create
    public static async Task<bool> CreateListeningModeAsync(IProduct product, string name, List<IProduct>? secondaries, string? speakerPreset)
    {
        // The new mode starts as a template filled from the product's current sound features. It
        // then receives a fresh id, the given name, and a role that depends on whether the product
        // is in a pair.
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            ListeningMode listeningMode = await CreateTemperaryListeningModeAsync(product, speakerPreset);

            listeningMode.SetId(await GetNextIdAsync(product));
            listeningMode.Name = name;
            listeningMode.Role = product.ProductInfo.IsInPair ? ListeningModeRole.Multi : ListeningModeRole.Mono;

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10)
            {
                // The template's toneTouchX/Y were multiplied by ten for display, so they are
                // divided back before writing; for example, a displayed 7 is stored as 0.7.
                SetToneTouch10to1(listeningMode);
            }

            // String feature values are converted from their UI form back to the product's form
            // before the mode is sent.
            listeningMode.SetFeatureValueToMozartValue();

            bool result = await product.ListeningMode.CreateNewListeningModeAsync(listeningMode);
            // This stays true when there are no secondaries or when the primary failed, so in
            // those cases the return value is decided by result alone.
            bool secondariesResult = true;

            if (result && secondaries != null)
            {
                // Every secondary's outcome counts, so any failure decides the result and keeps
                // the new mode from becoming active.
                foreach (IProduct secondary in secondaries)
                {
                    // The compound & does not short-circuit, so each secondary is still attempted
                    // after an earlier one has failed.
                    secondariesResult &= await secondary.ListeningMode.CreateNewListeningModeAsync(listeningMode);
                }

                // Activation happens only when the primary and every secondary created the mode.
                // The primary is activated first, then each secondary in list order, and none of
                // these activation results is checked.
                if (secondariesResult)
                {
                    //Set new mode current
                    await product.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id);

                    foreach (IProduct secondary in secondaries)
                    {
                        await secondary.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id);
                    }
                }
            }

            return result && secondariesResult;
        }
        else
        {
            // Create preset from current values
            IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();
            // The preset is built from the product's current tone-touch configuration, with the
            // name passed as both arguments. The secondaries and speakerPreset parameters are not
            // used on this path.
            ToneTouchConfiguration current = await toneTouchManager.GetCurrentIxsavexAsync(product);
            ToneTouchPresets tonePreset = current.GetTonePreset(name, name);

            // And store
            return await toneTouchManager.CreatePresetAsync(product, tonePreset, false);
        }
    }

    //Get
    public static async Task<List<ListeningMode>?> GetListeningModesAsync(IProduct product)
    {
        // Both lists are fetched up front. Ordering puts Factory-origin modes first; LINQ's
        // OrderByDescending is stable, so the product's own order is kept within each group.
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            List<IListeningModeFeatureSettings>? featureSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();
            List<ListeningMode>? result = await product.ListeningMode.GetAvailableListeningModesConvertedAsync();

            result = result?.OrderByDescending(x => x.Origin == ListeningModeOrigin.Factory).ToList();


            // Ranges are merged only when both lists came back. A null mode list is returned as
            // null.
            if (featureSettings != null && result != null)
            {
                result.MergeRangeIntoFeatures(featureSettings);
            }

            return result;
        }
        else
        {
            // This path never returns null: when there are no presets, it returns an empty list.
            List<ListeningMode> listeningModes = new List<ListeningMode>();

            IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();

            List<ToneTouchPresets>? presets = await toneTouchManager.GetPresetsAsync(product, false, true);

            if (presets != null)
            {
                // The conversion is told whether the product supports tone-touch pinch and
                // directivity, which shapes the features each mode receives.
                listeningModes = ToneTouchToListeningModeHelper.ConvertToListeningModes(presets, product.ProductType.Capabilities.SoundCapabilities.SupportsToneTouchPinch, product.ProductType.Capabilities.SoundCapabilities.SupportsDirectivity);

                // Products that support Mozart but lack its listening modes still take ranges from
                // the product's feature settings. All others take them from the tone-touch limits
                // of their product type.
                if (product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
                {
                    List<IListeningModeFeatureSettings>? featureSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();

                    if (featureSettings != null)
                    {
                        foreach (ListeningMode listeningMode in listeningModes)
                        {
                            listeningMode.MergeRangeIntoFeatures(featureSettings);
                        }
                    }
                }
                else
                {
                    ToneTouchLimiting toneTouchLimiting = GetToneTouchLimit(product.ProductType);

                    foreach (ListeningMode listeningMode in listeningModes)
                    {
                        listeningMode.MergeRanges(toneTouchLimiting);
                    }
                }
            }

            return listeningModes;
        }
    }

    /// <summary>
    /// Reads one mode by numeric id, only when HasMozartListeningModesOnProduct holds; otherwise it
    /// returns null. A missing mode flows through every later step as null.
    /// </summary>
    public static async Task<ListeningMode?> GetListeningModeAsync(IProduct product, int listeningModeId)
    {
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            List<IListeningModeFeatureSettings>? featureSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();
            ListeningMode? listeningMode = await product.ListeningMode.GetListeningModeByIdAsync(listeningModeId);

            if (featureSettings != null)
            {
                _ = listeningMode?.MergeRangeIntoFeatures(featureSettings);
            }

            if (listeningMode != null && product.ProductType.Capabilities.SetupCapabilities.SupportsListeningPositionSpeakerPreset)
            {
                // This appends a speakerPreset feature. It runs before
                // SetHasListeningModeAdvanced, and because speakerPreset is not in that method's
                // basic list, the mode is then flagged as needing the advanced page.
                await SetPresetAsSoundFeatureAsync(listeningMode, product);
            }

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10)
            {
                // Scales toneTouchX/Y up by ten and sets their range to -10..10 for display.
                listeningMode?.SetToneTouch1To10();
            }

            SetHasListeningModeAdvanced(listeningMode);

            return listeningMode;
        }
        else
        {
            //Not Added
            return null;
        }
    }

    /// <summary>
    /// Looks up a tone-touch preset by the given string, without checking
    /// HasMozartListeningModesOnProduct and without the 1-to-10 scaling. Ranges come from feature
    /// settings or tone-touch limits, as in GetListeningModesAsync.
    /// </summary>
    public static async Task<ListeningMode?> GetListeningModeAsync(IProduct product, string listeningModeName)
    {
        ToneTouchPresets? preset = await ToneTouchToListeningModeHelper.GetPresetByIdAsync(product, listeningModeName);

        bool supportsToneTouchPinch = product.ProductType.Capabilities.SoundCapabilities.SupportsToneTouchPinch;
        bool supportsDirectivity = product.ProductType.Capabilities.SoundCapabilities.SupportsDirectivity;

        if (preset != null)
        {
            ListeningMode listeningMode = ToneTouchToListeningModeHelper.ConvertToListeningMode(preset, supportsToneTouchPinch, supportsDirectivity);

            if (product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                List<IListeningModeFeatureSettings>? featureSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();
                if (featureSettings != null)
                {
                    _ = listeningMode.MergeRangeIntoFeatures(featureSettings);
                }
            }
            else
            {
                ToneTouchLimiting toneTouchLimiting = GetToneTouchLimit(product.ProductType);
                listeningMode.MergeRanges(toneTouchLimiting);
            }

            return listeningMode;
        }

        return null;
    }

    /// <summary>
    /// Matches the first feature whose Name is exactly equal (case-sensitive) and converts it with
    /// GetValue&lt;T&gt;. When no feature has that name, defaultValue is returned.
    /// </summary>
    public static T? GetSoundFeatureValue<T>(this ListeningMode listeningMode, string soundFeature, T? defaultValue = default)
    {
        IListeningModeSoundFeature? feature = listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == soundFeature);
        if (feature != null)
        {
            return feature.GetValue<T>();
        }

        return defaultValue;
    }

    //Reset
    public static async Task<List<ListeningMode>?> ResetListeningModesAsync(IProduct product)
    {
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            // The product's own reset result is returned without range merging or scaling.
            return await product.ListeningMode.ResetListeningModesAsync();
        }
        else
        {
            IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();

            // Every preset is reset, and the result of that reset is discarded. The list is then
            // read back so that it carries converted features and merged ranges.
            _ = await toneTouchManager.ResetAllPresetsAsync(product, false);

            return await GetListeningModesAsync(product);
        }
    }

    /// <summary>
    /// Resets one mode by numeric id only when HasMozartListeningModesOnProduct holds, and returns
    /// null otherwise. A returned mode gets toneTouchX/Y scaled for display, the same as after a
    /// read.
    /// </summary>
    public static async Task<ListeningMode?> ResetListeningModeAsync(IProduct product, int listeningModeId)
    {
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            ListeningMode? listeningMode = await product.ListeningMode.ResetListeningModeAsync(listeningModeId);

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10 && listeningMode != null)
            {
                listeningMode.SetToneTouch1To10();
            }

            return listeningMode;
        }
        else
        {
            return null;
        }
    }

    public static async Task<ListeningMode?> ResetListeningModeAsync(IProduct product, string toneTouchId)
    {
        // A null or empty id returns null without calling the manager.
        if (string.IsNullOrEmpty(toneTouchId))
        {
            return null;
        }

        IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();

        await toneTouchManager.ResetPresetsAsync(product, toneTouchId, false);

        // The reset preset is read back through the string overload, so the returned mode has its
        // ranges merged.
        return await GetListeningModeAsync(product, toneTouchId);
    }

    //Set
    public static async Task<bool> SetAdjustmentAsync(IProduct product, IListeningModeSoundFeature feature)
    {
        // Sends one live value to the product's sound settings. Dispatch is first by the feature's
        // value type, then by exact, case-sensitive name. Any type or name not listed returns
        // false without calling the product.
        switch (feature)
        {
            case ListeningModeSoundFeature<double> doubleFeature:
                return feature.Name switch
                {
                    "ambience" => await product.Sound.SetAmbienceAsync(doubleFeature.Value),
                    "balance" => await product.Sound.SetBalanceAsync(doubleFeature.Value),
                    "fader" => await product.Sound.SetFaderAsync(doubleFeature.Value),
                    "spatialEnvelopment" => await product.Sound.SetSpatialEnvelopmentAsync(doubleFeature.Value),
                    "spatialHeight" => await product.Sound.SetSpatialHeightAsync(doubleFeature.Value),
                    "spatialSurround" => await product.Sound.SetSpatialSurroundAsync(doubleFeature.Value),
                    "spatialWidth" => await product.Sound.SetSpatialWidthAsync(doubleFeature.Value),
                    "speechEnhance" => await product.Sound.SetSpeechEnhancementAsync(doubleFeature.Value),
                    _ => false,
                };
            case ListeningModeSoundFeature<int> intFeature:
                // Any int feature other than "advancedBeamforming" returns false.
                return feature.Name switch
                {
                    "advancedBeamforming" => await product.Sound.SetAdvancedBeamFormingAsync(intFeature.Value),
                    _ => false
                };
            // For spatialProcessing and compression, the UI option is converted back, passed
            // through FirstCharToUpper and parsed case-sensitively as an enum name. If parsing
            // fails, the && skips the product call and false is returned. bassManagement is
            // switched on only when the value after FirstCharToUpper equals "On"; any other value
            // sends off.
            case ListeningModeSoundFeature<string> stringFeature:
                return feature.Name switch
                {
                    "spatialProcessing" => Enum.TryParse(ListeningModeSoundFeatureMapping.ConvertRangeOptionFromUI(stringFeature.Value).FirstCharToUpper(), out SoundFeatureSpatialProcessing processing) && await product.Sound.SetSpatialProcessingAsync(processing),
                    "compression" => Enum.TryParse(ListeningModeSoundFeatureMapping.ConvertRangeOptionFromUI(stringFeature.Value).FirstCharToUpper(), out SoundFeatureCompression compression) && await product.Sound.SetDynamicCompressionAsync(compression),
                    "bassManagement" => await product.Sound.SetBassManagementAsync(stringFeature.Value.FirstCharToUpper() == "On"),
                    _ => false
                };
            // The selected directivity is read from the IValueText as a DirectivityState.
            case ListeningModeSoundFeature<IValueText> valueTextFeature:
                return feature.Name switch
                {
                    "directivity" => await product.Sound.SetDirectivityAsync(valueTextFeature.Value.GetValue<DirectivityState>()),
                    _ => false
                };
            default:
                return false;
        }
    }

    //Convert
    public static List<GroupedSoundFeatures> GroupSoundFeatures(IProduct product, List<IListeningModeSoundFeature> listeningModeSoundFeatures)
    {
        List<GroupedSoundFeatures> groupedListeningModeSoundFeatures = new List<GroupedSoundFeatures>();
        // The output follows the section order and feature order of the mapping's dictionary, not
        // the order of the input list. Names match ignoring case, and only the first match per
        // name is used. Features named in no section are dropped, and a section with no matches
        // still appears as an empty group.
        Dictionary<string, List<string>> sections = ListeningModeSoundFeatureMapping.GetGroupedSoundFeatures();

        foreach (KeyValuePair<string, List<string>> section in sections)
        {
            GroupedSoundFeatures listeningModeSoundFeatureGroup = new GroupedSoundFeatures(key: section.Key);

            foreach (string feature in section.Value)
            {
                IListeningModeSoundFeature? soundFeature = listeningModeSoundFeatures.FirstOrDefault(x => feature.Equals(x.Name, StringComparison.InvariantCultureIgnoreCase));

                if (soundFeature != null)
                {
                    // Throws for a feature whose value type has no view model.
                    listeningModeSoundFeatureGroup.AddFeature(soundFeature.GetSoundFeatureViewModel(product));
                }
            }

            groupedListeningModeSoundFeatures.Add(listeningModeSoundFeatureGroup);
        }

        return groupedListeningModeSoundFeatures;
    }

    //Edit
    public static async Task SetToneTouchAsync(IProduct product, ListeningModeSoundFeature<double> xSoundFeature, ListeningModeSoundFeature<double> ySoundFeature, ListeningModeSoundFeature<double>? zSoundFeature, List<IProduct>? secondaries)
    {
        // With HasMozartToneTouch1To10, the displayed values are divided by ten without clamping;
        // for example, 7 becomes 0.7. Otherwise each value is clamped into its feature's Range,
        // and the clamped value is also written back into the feature.
        double x = product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10
           ? Get10to1Value(xSoundFeature)
           : SanitizeValue(xSoundFeature);

        double y = product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10
            ? Get10to1Value(ySoundFeature)
            : SanitizeValue(ySoundFeature);

        // Z is the optional feature's value, or 0 when that feature is absent. The configuration
        // is sent with Enabled set to true.
        ToneTouchConfiguration config = new ToneTouchConfiguration()
        {
            X = (float)x,
            Y = (float)y,
            Z = (float)(zSoundFeature?.Value ?? 0),
            Enabled = true
        };

        // The same configuration object goes to the primary first and then concurrently to every
        // secondary. All of their results are discarded.
        _ = await product.ToneTouch.ChangeToneTouchAsync(config);

        if (secondaries != null)
        {
            _ = await Task.WhenAll(secondaries.Select(s => s.ToneTouch.ChangeToneTouchAsync(config)));
        }
    }

    /// <summary>
    /// The passed mode is changed in place before writing: string values are converted back and
    /// toneTouchX/Y are divided by ten. The caller's object therefore no longer holds display
    /// values afterwards.
    /// </summary>
    public static async Task<bool> UpdateListeningModeAsync(this ListeningMode listeningMode, IProduct product, List<IProduct>? secondaries = null)
    {
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            listeningMode.SetFeatureValueToMozartValue();

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10)
            {
                listeningMode.SetToneTouch10to1();
            }

            // Secondaries are updated only after the primary succeeds, and their results are
            // ignored, so true reflects the primary alone.
            if (await product.ListeningMode.UpdateListeningModeAsync(listeningMode))
            {
                if (secondaries != null)
                {
                    _ = await Task.WhenAll(secondaries.Select(s => s.ListeningMode.UpdateListeningModeAsync(listeningMode)));
                }

                return true;
            }
        }
        else if (listeningMode.LegacyId is string id)
        {
            // This branch needs a string LegacyId. The stored preset with that id receives the
            // mode's feature values and is saved. The save result is not checked, so true means
            // only that the preset was found; a missing id or preset falls through to false.
            // Secondaries are not used here.
            IToneTouchManager toneTouchManager = ServiceHelper.GetService<IToneTouchManager>();

            if (await ToneTouchToListeningModeHelper.GetPresetByIdAsync(product, id) is ToneTouchPresets preset)
            {
                preset.MergeValues(listeningMode.SoundFeatures);
                await toneTouchManager.SavePresetAsync(product, preset, false);

                return true;
            }
        }

        return false;
    }

    //Helpers
    public static async Task<ListeningMode> CreateTemperaryListeningModeAsync(IProduct product, string? preset)
    {
        // An unnamed user mode with id -1 and the Mono role. CreateListeningModeAsync replaces the
        // id, name and role.
        ListeningMode result = new ListeningMode(string.Empty, -1, ListeningModeOrigin.User, ListeningModeRole.Mono);

        if (product?.ProductType?.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo?.ProductSoftwareVersion()) == true)
        {
            // Features are built with their values and ranges from the product's sound-feature
            // settings. When the settings are null, the mode keeps its initial feature list.
            List<IListeningModeFeatureSettings>? soundFeatureSettings = await product.ListeningMode.GetSoundFeaturesAsync();
            List<IListeningModeSoundFeature>? soundFeatures = soundFeatureSettings?.CreateSoundFeaturesFromFeatureSettings();
            if (soundFeatures != null)
            {
                result.SoundFeatures = soundFeatures;
            }

            if (product.ProductType.Capabilities.SetupCapabilities.SupportsListeningPositionSpeakerPreset)
            {
                // Appends a speakerPreset feature whose range lists the preset numbers still free.
                // The caller's preset string then overwrites that feature's value.
                await result.SetPresetAsSoundFeatureAsync(product);

                result.SoundFeatures.FirstOrDefault(x => x.Name == "speakerPreset")?.SetValue(preset);
            }

            SetHasListeningModeAdvanced(result);

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartToneTouch1To10)
            {
                result.SetToneTouch1To10();
            }

            return result;
        }

        // On this path the template never offers the advanced page. Its features come from the
        // product's current tone-touch configuration.
        result.SetHasAdvancedPage(false);

        ToneTouchConfiguration? currentSettings = await ServiceHelper.GetService<IToneTouchManager>().GetCurrentIxsavexAsync(product);
        List<IListeningModeSoundFeature>? toneTouchSoundFeatures = currentSettings?.GetSoundFeature(product.ProductType.Capabilities.SoundCapabilities.SupportsToneTouchPinch);
        if (toneTouchSoundFeatures != null)
        {
            result.SoundFeatures = toneTouchSoundFeatures;
        }

        // Ranges are chosen the same way as in GetListeningModesAsync: from feature settings on
        // Mozart-capable products, otherwise from the product type's tone-touch limits.
        if (product?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true)
        {
            List<IListeningModeFeatureSettings>? featureSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();
            if (featureSettings != null)
            {
                result.SoundFeatures.MergeRanges(featureSettings);
            }
        }
        else
        {
            ToneTouchLimiting toneTouchLimiting = GetToneTouchLimit(product.ProductType);
            result.MergeRanges(toneTouchLimiting);
        }

        return result;
    }

    public static async Task<int> GetNextIdAsync(IProduct product)
    {
        if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
        {
            List<ListeningMode> listeningModes = await product.ListeningMode.GetAvailableListeningModesAsync();

            // The result is one above the highest existing id but never below 640. Ids {1, 5, 700}
            // give 701; ids {1, 5} or an empty list give 640.
            return Math.Max((listeningModes.Any() ? listeningModes.Max(x => x.Id) : 0) + 1, 640);
        }
        else
        {
            // Products without Mozart listening modes get -1.
            return -1;
        }
    }

    /// <summary>
    /// Builds a user mode with a single Preset trigger carrying powerLinkPreset. Its role is Multi
    /// unless multichannel is false.
    /// </summary>
    public static ListeningMode CreateMozartListeningMode(int id, int powerLinkPreset, string name, float x, float y, float z, DirectivityState directivityState, MozartSoundFeatures soundFeatures, bool multichannel = true)
    {
        List<ListeningModeTrigger> listeningModeTriggers = new List<ListeningModeTrigger>()
        {
            new ListeningModeTrigger(ListeningModeTriggerType.Preset)
            {
                PowerLinkPreset = powerLinkPreset
            }
        };

        // The sound features come from the given settings plus the x, y, z values and the
        // directivity state.
        return new ListeningMode(name, id, ListeningModeOrigin.User, multichannel ? ListeningModeRole.Multi : ListeningModeRole.Mono, listeningModeTriggers)
        {
            SoundFeatures = CreateSoundFeaturesFromMozartSoundFeature(soundFeatures, x, y, z, directivityState)
        };
    }

    public static void SetHasListeningModeAdvanced(ListeningMode? listeningMode)
    {
        if (listeningMode == null)
        {
            return;
        }

        // Names compare case-sensitively. Only these five names count as basic; any other feature
        // name turns the advanced page on.
        List<string> listNotNeededForAdvanced = new () { "ambience", "toneTouchX", "toneTouchY", "bass", "treble" };

        // This only ever sets the flag to true. A mode with only basic features keeps whatever
        // flag it already had.
        if (listeningMode.SoundFeatures.Any(x => !listNotNeededForAdvanced.Contains(x.Name)))
        {
            listeningMode.SetHasAdvancedPage(true);
        }
    }

    private static List<IListeningModeSoundFeature> CreateSoundFeaturesFromMozartSoundFeature(MozartSoundFeatures feature, float x, float y, float z, DirectivityState directivityState)
    {
        List<IListeningModeSoundFeature> listeningSoundFeatures = new List<IListeningModeSoundFeature>();

        // A null settings object yields an empty list, so even the tone-touch features are left
        // out.
        if (feature == null)
        {
            return listeningSoundFeatures;
        }

        // With settings present, toneTouchX, toneTouchY and ambience (taken from z) are added
        // first. The remaining features are added only when their setting has a value; integer
        // settings become double features.
        listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("toneTouchX", x));
        listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("toneTouchY", y));
        listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("ambience", z));

        if (feature.Balance is int balance)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("balance", balance));
        }

        // Directivity is added only when it differs from Normal.
        if (directivityState != DirectivityState.Normal)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<IValueText>("directivity", ValueText.Create(directivityState, directivityState.ToText())));
        }

        if (feature?.Fader is int fader)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("fader", fader));
        }

        if (feature?.SpatialSurround is int spatialSurround)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("spatialSurround", spatialSurround));
        }

        if (feature?.SpatialHeight is int spatialHeight)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("spatialHeight", spatialHeight));
        }

        if (feature?.SpatialWidth is int spatialWidth)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("spatialWidth", spatialWidth));
        }

        if (feature?.SpatialEnvelopment is int spatialEnvelopment)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<double>("spatialEnvelopment", spatialEnvelopment));
        }

        if (feature?.Compression is int compressionEnum)
        {
            // The compression code maps 0 to Off, 1 to Night and 2 to Max, and any other number to
            // Off. It is stored as the enum name, so 1 becomes "Night".
            SoundFeatureCompression compression = compressionEnum switch
            {
                0 => SoundFeatureCompression.Off,
                1 => SoundFeatureCompression.Night,
                2 => SoundFeatureCompression.Max,
                _ => SoundFeatureCompression.Off,
            };

            listeningSoundFeatures.Add(new ListeningModeSoundFeature<string>("compression", compression.ToString()));
        }

        if (feature?.BaseManagementEnabled is bool bassManagement)
        {
            listeningSoundFeatures.Add(new ListeningModeSoundFeature<bool>("bassManagement", bassManagement));
        }

        return listeningSoundFeatures;
    }

    /// <summary>
    /// Turns each setting into a feature of the same value type, carrying its value and range, in
    /// the settings' order. String settings have their value and range converted to UI form.
    /// </summary>
    private static List<IListeningModeSoundFeature> CreateSoundFeaturesFromFeatureSettings(this List<IListeningModeFeatureSettings> settings)
    {
        List<IListeningModeSoundFeature> listeningModeSoundFeatures = new List<IListeningModeSoundFeature>();

        foreach (IListeningModeFeatureSettings setting in settings)
        {
            listeningModeSoundFeatures.Add(setting switch
            {
                ListeningModeFeatureSettings<int> intSetting => new ListeningModeSoundFeature<int>(setting.Name, intSetting.Value)
                {
                    Range = intSetting.Range
                },
                ListeningModeFeatureSettings<double> doubleSetting => new ListeningModeSoundFeature<double>(setting.Name, doubleSetting.Value)
                {
                    Range = doubleSetting.Range
                },
                ListeningModeFeatureSettings<string> stringSetting => new ListeningModeSoundFeature<string>(setting.Name, ListeningModeSoundFeatureMapping.ConvertRangeOptionToUI(stringSetting.Value))
                {
                    Range = ListeningModeSoundFeatureMapping.ConvertRangeToUIFriendly(stringSetting.Range)
                },
                ListeningModeFeatureSettings<IValueText> valueTextSetting => new ListeningModeSoundFeature<IValueText>(setting.Name, valueTextSetting.Value)
                {
                    Range = valueTextSetting.Range
                },
                _ => throw new ArgumentOutOfRangeException($"Unknown listening mode feature type: {setting.GetType()}"),
            });
        }

        return listeningModeSoundFeatures;
    }

    /// <summary>
    /// Wraps the feature in a view model of the matching value type. Any other type, such as bool,
    /// reaches the final throw.
    /// </summary>
    private static ISoundFeature GetSoundFeatureViewModel(this IListeningModeSoundFeature soundFeature, IProduct product)
    {
        if (soundFeature is ListeningModeSoundFeature<int> intFeature)
        {
            return new SoundFeatureViewModel<int>(intFeature, product);
        }

        if (soundFeature is ListeningModeSoundFeature<double> doubleFeature)
        {
            return new SoundFeatureViewModel<double>(doubleFeature, product);
        }

        if (soundFeature is ListeningModeSoundFeature<string> stringFeature)
        {
            return new SoundFeatureViewModel<string>(stringFeature, product);
        }

        if (soundFeature is ListeningModeSoundFeature<IValueText> valueText)
        {
            return new SoundFeatureViewModel<IValueText>(valueText, product);
        }

        throw new Exception("Feature type doesn't exist, GetSoundFeatureViewModel");
    }

    private static void MergeRange<TType>(this ListeningModeSoundFeature<TType> feature, ListeningModeFeatureSettings<TType> range)
    {
        // The feature's range is replaced by the setting's range, not merged with it.
        feature.Range = range.Range;
    }

    private static void MergeRangeIntoFeatures(this List<ListeningMode> modes, List<IListeningModeFeatureSettings> ranges)
    {
        foreach (ListeningMode value in modes)
        {
            _ = value.MergeRangeIntoFeatures(ranges);
        }
    }

    /// <summary>
    /// Returns the same mode so that the call can sit in an expression; the callers shown here
    /// discard it.
    /// </summary>
    private static ListeningMode MergeRangeIntoFeatures(this ListeningMode mode, List<IListeningModeFeatureSettings> ranges)
    {
        MergeRanges(mode.SoundFeatures, ranges);

        return mode;
    }

    /// <summary>
    /// Each feature takes the range of the first setting with exactly the same name, but only when
    /// both have the same value type. Features without such a setting keep their current range.
    /// </summary>
    private static void MergeRanges(this List<IListeningModeSoundFeature> features, List<IListeningModeFeatureSettings> ranges)
    {
        foreach (IListeningModeSoundFeature feature in features)
        {
            //Find equal setting feature
            IListeningModeFeatureSettings? setting = ranges.FirstOrDefault(x => x.Name == feature.Name);
            if (setting is ListeningModeFeatureSettings<int> intSettings && feature is ListeningModeSoundFeature<int> intFeature)
            {
                intFeature.MergeRange(intSettings);
            }

            if (setting is ListeningModeFeatureSettings<double> doubleSettings && feature is ListeningModeSoundFeature<double> doubleFeature)
            {
                doubleFeature.MergeRange(doubleSettings);
            }

            if (setting is ListeningModeFeatureSettings<string> stringSettings && feature is ListeningModeSoundFeature<string> stringFeature)
            {
                // For strings, the setting's own Range is overwritten with its UI form, and the
                // feature's value is also converted to UI form before the range is taken.
                stringSettings.Range = ListeningModeSoundFeatureMapping.ConvertRangeToUIFriendly(stringSettings.Range);
                stringFeature.Value = ListeningModeSoundFeatureMapping.ConvertRangeOptionToUI(stringFeature.Value);
                stringFeature.MergeRange(stringSettings);
            }

            if (setting is ListeningModeFeatureSettings<IValueText> valueTextSetting && feature is ListeningModeSoundFeature<IValueText> valueTextFeature)
            {
                valueTextFeature.MergeRange(valueTextSetting);
            }
        }
    }

    /// <summary>
    /// The reverse of the UI conversion, run before any write. Only string features change.
    /// </summary>
    private static void SetFeatureValueToMozartValue(this ListeningMode listeningMode)
    {
        foreach (IListeningModeSoundFeature feature in listeningMode.SoundFeatures)
        {
            if (feature is ListeningModeSoundFeature<string> stringFeature)
            {
                stringFeature.Value = ListeningModeSoundFeatureMapping.ConvertRangeOptionFromUI(stringFeature.Value);
            }
        }
    }

    /// <summary>
    /// Divides toneTouchX/Y by ten and leaves their ranges untouched; a displayed 10 becomes 1.
    /// Only double features with these exact names are affected.
    /// </summary>
    private static void SetToneTouch10to1(this ListeningMode listeningMode)
    {
        if (listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchX") is ListeningModeSoundFeature<double> x)
        {
            x.Value = x.Value / 10;
        }

        if (listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchY") is ListeningModeSoundFeature<double> y)
        {
            y.Value = y.Value / 10;
        }
    }

    /// <summary>
    /// Gives the same division for one feature without changing the feature.
    /// </summary>
    private static double Get10to1Value(ListeningModeSoundFeature<double> feature) => feature.Value / 10;

    /// <summary>
    /// Multiplies by ten and fixes the range at -10..10, so a stored 0.5 is shown as 5.
    /// </summary>
    private static void SetToneTouch1To10(this ListeningMode listeningMode)
    {
        if (listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchX") is ListeningModeSoundFeature<double> x)
        {
            x.Value = x.Value * 10;
            x.Range = new List<double> { -10, 10 };
        }

        if (listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchY") is ListeningModeSoundFeature<double> y)
        {
            y.Value = y.Value * 10;
            y.Range = new List<double> { -10, 10 };
        }
    }

    /// <summary>
    /// Makes sure the mode has a trigger, adding a Preset trigger when the list is empty. It then
    /// appends a speakerPreset string feature holding that trigger's PowerLinkPreset.
    /// </summary>
    private static async Task SetPresetAsSoundFeatureAsync(this ListeningMode listeningMode, IProduct product)
    {
        //Get trigger
        ListeningModeTrigger? trigger = listeningMode.Triggers.FirstOrDefault();
        if (trigger == null)
        {
            trigger = new ListeningModeTrigger(ListeningModeTriggerType.Preset);
            listeningMode.Triggers.Add(trigger);
        }

        //Get all available presets
        IEnumerable<int?>? selectedPresets = (await product.ListeningMode.GetAvailableListeningModesAsync()).Select(x => x.Triggers.FirstOrDefault()?.PowerLinkPreset);
        if (listeningMode.Triggers.Any())
        {
            selectedPresets = selectedPresets?.Where(x => x != listeningMode.Triggers.FirstOrDefault()?.PowerLinkPreset);
        }
        //Add preset as sound feature
        ListeningModeSoundFeature<string> speakerPreset = new ListeningModeSoundFeature<string>("speakerPreset", trigger.PowerLinkPreset.ToString());

        List<string> speakerPresetRange = new List<string>();
        // The range is "0" to "49" minus the presets taken by other modes. For example, if other
        // modes use 3 and 7 and this mode uses 3, only 7 is left out.
        for (int i = 0; i < 50; i++)
        {
            if (!(selectedPresets?.Contains(i) == true))
            {
                speakerPresetRange.Add(i.ToString());
            }
        }

        speakerPreset.Range = speakerPresetRange;

        listeningMode.SoundFeatures.Add(speakerPreset);
    }

    private static double SanitizeValue(ListeningModeSoundFeature<double> soundFeature)
    {
        // Clamps into the range's minimum and maximum and writes the result back into the feature.
        // With range {-1, 1}, a value of 1.4 becomes 1.
        if (soundFeature.Range.Any())
        {
            if (soundFeature.Value > soundFeature.Range.Max())
            {
                soundFeature.Value = soundFeature.Range.Max();
            }

            if (soundFeature.Value < soundFeature.Range.Min())
            {
                soundFeature.Value = soundFeature.Range.Min();
            }
        }
        else
        {
            // With no range, the value is returned unchanged after an error is logged. When a
            // debugger is attached, execution also breaks here.
            _logger.Error($"Cannot sanitise sound feature values when no ranges are provided. Value is {soundFeature.Value}.");
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        return soundFeature.Value;
    }

    private static ToneTouchLimiting GetToneTouchLimit(this ProductType productType)
    {
        // Returns the DRATEDEX mapping's limits when it has one for this product type, and the portable
        // mapping's otherwise.
        return DratedexToneTouchMapper.GetToneTouchLimit(productType)
            ?? PortableToneTouchMapper.GetToneTouchLimit(productType);
    }
}
