/*
 * Manages tone-touch presets and the active tone-touch configuration for a product. It draws
 * presets from one of three sources: listening modes stored on a Mozart product, advanced sound
 * modes read through the product's sound interface, or a preset cache keyed by a type name that
 * writes changes locally and to the cloud. Most public methods branch on the product's
 * capabilities, and the cache-backed paths derive their key from GetIxsaVexTypeName using the
 * gaming-mode flag. GetPresetsAsync stores OriginalCurrentPresets, and ResetPresetsAsync reads
 * that list later. For gaming headsets with equalizer presets, the first three cached presets are
 * mirrored into the headset's equalizer slots.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Logging;
using OneApp.Managers.Data.Cache;
using OneApp.Mozart.Models;
using OneApp.Strings;

namespace OneApp.Application.Managers.Ixsavex
{
    public class ToneTouchManager : IToneTouchManager
    {
        /// <summary>
        /// A single logger is shared by all instances; it is used only for warnings when a sound
        /// mode or listening mode cannot be applied.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ToneTouchManager));

        /// <summary>
        /// Migration skips any preset whose name contains this text, compared without regard to
        /// case.
        /// </summary>
        private const string BuildIn = "Built-in";
        /// <summary>
        /// First id given to migrated listening modes: the i-th created mode gets 20 + i, and on
        /// success the mode with id 20 is made active.
        /// </summary>
        private const int MigrateOffset = 20;

        private readonly INotificationManager _notificationManager;
        private readonly IPresetCache<ToneTouchData> _presetCache;
        private readonly ISoundManager _soundManager;
        /// <summary>
        /// Resolved only when Repository is first read, which happens only in ResetAllPresetsAsync.
        /// </summary>
        private readonly Lazy<IRepository> _repository;
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

        public ToneTouchManager(
            IPresetCache<ToneTouchData> presetCache,
            INotificationManager notificationManager,
            ISpeakerLinkGroupManager speakerLinkGroupManager,
            ISoundManager soundManager,
            Lazy<IRepository> repository)
        {
            _notificationManager = notificationManager;
            _presetCache = presetCache;
            _soundManager = soundManager;

            _repository = repository;
            _speakerLinkGroupManager = speakerLinkGroupManager;
        }

        public event EventHandler<ToneTouchConfiguration> CurrentConfigurationChanged;
        /// <summary>
        /// In every raise shown here the argument is null or an empty list, so subscribers have to
        /// fetch the presets again themselves.
        /// </summary>
        public event EventHandler<List<ToneTouchPresets>> PresetsChanged;

        public ToneTouchConfiguration CurrentConfiguration
        {
            get => _currentConfiguration;
            private set
            {
                // A null value makes the condition true, so assigning null raises the event every
                // time, even when the field is already null. A non-null value equal to the current
                // one is ignored.
                if (value?.Equals(_currentConfiguration) != true)
                {
                    _currentConfiguration = value;

                    CurrentConfigurationChanged?.Invoke(this, value);
                }
            }
        }

        /// <summary>
        /// Assigned only on the cache path of GetPresetsAsync, with an Optimal entry appended when
        /// it is missing. ResetPresetsAsync uses it to restore a preset's values.
        /// </summary>
        public List<ToneTouchPresets> OriginalCurrentPresets { get; private set; }

        private IRepository Repository => _repository.Value;

        /// <summary>
        /// Rejects a preset whose Name exactly matches an existing cached name by showing an error
        /// and returning false. A null preset shows the save-failed notification and returns false.
        /// </summary>
        public async Task<bool> CreatePresetAsync(IProduct product, ToneTouchPresets preset, bool isGamingMode = false)
        {
            var typeName = GetIxsaVexTypeName(product, isGamingMode);

            if (preset != null)
            {
                var presets = _presetCache.Get(typeName);
                if (presets.Any(x => x.Name?.Equals(preset.Name) == true))
                {
                    _notificationManager.ShowNotification(new NotificationMessage(
                        FeatureResources.ProductSoundListeningModeExistsMessage,
                        NotificationType.Error
                    ));
                    return false;
                }

                // Post-decrement: the first created preset gets index 1, the next 0, then -1, and
                // so on. The gaming and portable branch below overwrites this value.
                var data = new ToneTouchData
                {
                    DefaultPresetName = preset.DefaultName,
                    Id = preset.Name,
                    Index = _indexOfNewPreset--,
                    Name = preset.Name,
                    X = preset.X,
                    Y = preset.Y,
                    Z = preset.Z,
                    Direction = preset.Direction,
                    Placement = product.ProductInfo.Placement,
                    Equalizer = preset.Equalizer
                };

                // The new preset goes into position 1 of the list sorted by Index, right after the
                // first preset, and everything is renumbered from 1. With indexes 1, 2, 3 the new
                // preset becomes 2 and the old 2 and 3 become 3 and 4. Insert at position 1 needs
                // at least one existing preset.
                if (isGamingMode || product.IsPortableProduct)
                {
                    var listOfPresets = presets.OrderBy(p => p.Index).ToList();
                    listOfPresets.Insert(index: 1, data);

                    for (int i = 0; i < listOfPresets.Count; i++)
                    {
                        listOfPresets[i].Index = i + 1;
                    }

                    // The whole renumbered list is written, because the indexes of the existing
                    // presets changed too.
                    await _presetCache.UpdateLocallyAndMakeRequestToCloudAsync(typeName, listOfPresets.ToList());
                    PresetsChanged?.Invoke(this, null);
                    return true;
                }

                // A null result from AddAsync counts as failure and falls through to the
                // save-failed notification.
                var addedTT = await _presetCache.AddAsync(typeName, data);
                if (addedTT != null)
                {
                    PresetsChanged?.Invoke(this, null);
                    return true;
                }
            }

            _notificationManager.ShowNotification(new NotificationMessage(
                FeatureResources.ProductSoundSaveToneTouchFailedNotification,
                NotificationType.Error
            ));

            return false;
        }

        /// <summary>
        /// Sources are checked in this order: Mozart listening modes, then advanced sound modes,
        /// then the cache. Only the cache path updates OriginalCurrentPresets.
        /// </summary>
        public async Task<List<ToneTouchPresets>> GetPresetsAsync(IProduct product, bool isGamingMode = false, bool doSync = true)
        {
            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
            {
                return await RetrievePresetsForBuiltInMozartPresetsAsync(product);
            }

            if (product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                return await RetrievePresetsFromSoundModesAsync(product, extended: true);
            }

            var presets = await RetrievePresetsFromCacheAsync(product, isGamingMode);

            // With doSync, the equalizer values stored on the headset replace those of the first
            // three cached presets before the list is returned.
            if (product.ProductType.Capabilities.PortableAudioCapabilities.HasEqualizerPresetsOnProduct && isGamingMode && doSync)
            {
                presets = await SyncPresetsFromHeadsetWithCloudAsync(product, presets);
            }

            OriginalCurrentPresets = await GetOriginalToneTouchPresetsAsync(product, isGamingMode);
            // AddOptimalIfNeeded changes the list in place, so the stored originals can gain an
            // Optimal entry at the end.
            AddOptimalIfNeeded(OriginalCurrentPresets);

            return presets;
        }

        /// <summary>
        /// On Mozart listening modes the id must parse as an integer, or false is returned with
        /// nothing deleted. Link secondaries of a reachable Mozart product are deleted first, in
        /// parallel. The result reflects only the primary's deletion.
        /// </summary>
        public async Task<bool> DeletePresetAsync(IProduct product, string id, bool isGamingMode = false)
        {
            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
            {
                if (!int.TryParse(id, out var presetId))
                    return false;

                if (product is MozartProduct mozartProduct && mozartProduct.IsReachable)
                {
                    var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(mozartProduct);
                    await Task.WhenAll(secondaries.Select(s => s.ListeningMode.DeleteListeningModeAsync(presetId)));
                }

                var success = await product.ListeningMode.DeleteListeningModeAsync(presetId);

                if (success)
                {
                    PresetsChanged?.Invoke(this, null);
                }

                return success;
            }

            var typeName = GetIxsaVexTypeName(product, isGamingMode);

            var cached = _presetCache.Get(typeName);

            var toRemove = cached.FirstOrDefault(x => x.Id == id);

            bool response = await _presetCache.RemoveAsync(typeName, toRemove);

            if (response)
            {
                // The list is read again after removal and the remaining presets are pushed to the
                // cloud.
                cached = _presetCache.Get(typeName);
                await _presetCache.UpdateLocallyAndMakeRequestToCloudAsync(typeName, cached.ToList());
                // Unlike the other raises, this one passes an empty list instead of null.
                PresetsChanged?.Invoke(this, new List<ToneTouchPresets>());
            }

            return response;
        }

        /// <summary>
        /// Adds a preset with Index 0 through AddAsync. It does no duplicate-name check, shows no
        /// notification, and does not report success to the caller.
        /// </summary>
        public async Task SavePresetAsync(IProduct product, ToneTouchPresets preset, bool isGamingMode = false)
        {
            var data = new ToneTouchData
            {
                DefaultPresetName = preset.DefaultName,
                Id = preset.Name,
                Index = 0,
                Name = preset.Name,
                X = preset.X,
                Y = preset.Y,
                Z = preset.Z, 
                Direction = preset.Direction,
                Placement = product.ProductInfo.Placement,
                Equalizer = preset.Equalizer
            };

            var typeName = GetIxsaVexTypeName(product, isGamingMode);

            var added = await _presetCache.AddAsync(typeName, data);
            if (added != null)
            {
                PresetsChanged?.Invoke(this, null);
            }
        }

        public async Task UpdateSelectedToneTouchPresetAsync(IProduct product, ToneTouchConfiguration config)
        {
            // Item1 of the returned tuple says whether the update worked, and Item2 is the mode
            // name used in both the success message and the warning.
            var activeModeName = await product.Sound.UpdateSelectedSoundModeAsync(config);

            if (activeModeName.Item1)
            {
                _notificationManager.ShowNotification(new NotificationMessage(
                    FeatureResources
                        .ProductSoundToneTouchSettingsSaved
                        .SafeFormat(activeModeName.Item2),
                    NotificationType.Success
                ));
            }
            else
            { 
                _logger.Warn($"unable to update active sound mode {activeModeName.Item2} with ToneTouch values");
            }
        }

        /// <summary>
        /// Advanced sound modes are checked before Mozart listening modes here, the reverse of
        /// GetPresetsAsync. On those two paths success means the configuration read back from the
        /// product is not null.
        /// </summary>
        public async Task<bool> SetSelectedPresetAsync(IProduct product, ToneTouchPresets preset)
        {
            if (product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                var success = await _soundManager.GetSoundModeSetup(product).SetActiveSoundModeAsync(preset.Id);

                if (!success)
                {
                    return false;
                }

                await GetCurrentIxsavexAsync(product);
                return CurrentConfiguration != null;
            }

            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
            {
                if (int.TryParse(preset.Id, out var presetId))
                {
                    await product.ListeningMode.SetActiveListeningModeAsync(presetId);
                    // Secondaries are set only for software versions below 4.1. Each one is set
                    // after the primary, one at a time.
                    if (product.ProductInfo.ProductSoftwareVersion() < new Version(4, 1))
                    {
                        var linkSecondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(product);
                        foreach(var linkSecondary in linkSecondaries)
                        {
                            await linkSecondary.ListeningMode.SetActiveListeningModeAsync(presetId);
                        }
                    }
                    await GetCurrentIxsavexAsync(product);
                    return CurrentConfiguration != null;
                }

                _logger.Warn($"Cannot convert preset ID to integer. Preset not changing.");
                return false;
            }
            
            var config = new ToneTouchConfiguration(preset.X, preset.Y, preset.Z, true,
                preset.Name, preset.DefaultName);
            // If the primary rejects the change, secondaries, directivity and CurrentConfiguration
            // are left untouched.
            if (!await product.ToneTouch.ChangeToneTouchAsync(config))
            {
                return false;
            }

            if (product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(product);
                // Results from the secondaries are ignored, so a failure on a linked speaker still
                // lets the method return true.
                foreach (var linkSecondary in secondaries)
                {
                    await linkSecondary.ToneTouch.ChangeToneTouchAsync(config);
                }
            }

            // Directivity is written only when the preset carries a known direction and the
            // product type supports it.
            if (preset.Direction != DirectivityState.Unknown &&
                product.ProductType.Capabilities.SoundCapabilities.SupportsDirectivity)
            {
                await product.Directivity.SetDirectivityAsync(preset.Direction);
            }

            // The stored configuration is the one built locally from the preset, not one read back
            // from the product.
            CurrentConfiguration = config;
            return true;
        }

        /// <summary>
        /// Rewrites the cached order from presetIds, keeping the Optimal preset first at index 1.
        /// The counter advances even for ids that are not found, so gaps can appear: with Optimal
        /// present and ids a, missing, b, the indexes become 1, 2 and 4. Cached presets that are
        /// neither Optimal nor listed are left out of the written list. It returns true in every
        /// case, including when the cache has nothing for the type name.
        /// </summary>
        public async Task<bool> SetAllPresetsAsync(List<string> presetIds, IProduct product, bool isGamingMode = false)
        {
            var typeName = GetIxsaVexTypeName(product, isGamingMode);
            var presetsToUpdate = new List<ToneTouchData>();

            var currentPresets = _presetCache.Get(typeName);
            if (currentPresets != null)
            {
                var i = 1;

                // Keep optimal preset first
                var preset = currentPresets.FirstOrDefault(p => ToneTouchHelper.LooksLikeOptimalId(p.Id));

                if (preset != null)
                {
                    preset.Index = i;
                    presetsToUpdate.Add(preset);
                    i++;
                }

                foreach (var presetId in presetIds)
                {
                    var presetToUpdate = currentPresets.FirstOrDefault(x => x.Id == presetId);

                    if (presetToUpdate != null)
                    {
                        presetToUpdate.Index = i;
                        presetsToUpdate.Add(presetToUpdate);
                    }
                    i++;
                }

                await _presetCache.UpdateLocallyAndMakeRequestToCloudAsync(typeName, presetsToUpdate);

                if (product.ProductType.Capabilities.PortableAudioCapabilities.HasEqualizerPresetsOnProduct && isGamingMode)
                {
                    var thePresets = _presetCache.Get(typeName);

                    // This is safe due to the fact that the presets that exist are always the three
                    // starting presets of BS4 on H95 - this behavior can change later on if we add more presets
                    for (int k = 0; k < 3; k++)
                    {
                        // Slots 0 to 2 are written in order and each slot is written without
                        // activating it. Fewer than three cached presets throws here.
                        var equalizers = thePresets[k].Equalizer;
                        await product.Equalizer.SetEqualizerValuesAsync(equalizers, index: k, shouldActivate: false);

                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the configuration from the product and stores it, raising
        /// CurrentConfigurationChanged if it differs from the current one.
        /// </summary>
        public async Task<ToneTouchConfiguration> GetCurrentIxsavexAsync(IProduct product)
        {
            CurrentConfiguration = await product.ToneTouch.GetToneTouchConfigurationAsync();

            return CurrentConfiguration;
        }

        /// <summary>
        /// When no name is given, only products with advanced sound modes default it to the active
        /// mode's friendly name. The match is an exact comparison against DefaultName, and null is
        /// returned when nothing matches.
        /// </summary>
        public async Task<ToneTouchPresets> GetOriginalAsync(IProduct product, string originalPresetName = null, bool isGamingMode = false)
        {
            if (originalPresetName == null && product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                var soundMode = await product.Sound.GetActiveSoundModeAsync();
                originalPresetName = soundMode?.FriendlyName;
            }

            var originalSoundModes = await GetOriginalToneTouchPresetsAsync(product, isGamingMode);

            return originalSoundModes?.Where(s => s.DefaultName == originalPresetName).FirstOrDefault();
        }

        public async Task<List<ToneTouchPresets>> GetSoundModesFromCloudOrDefaultAsync(IProduct product,
            bool isGamingMode = false)
        {
            // Retrieve data from cache
            var presets = await RetrievePresetsFromCacheAsync(product, isGamingMode);

            // Falls back to the original presets when the cache gives null or an empty list.
            if (presets?.Any() != true)
            {
                // If there is no data on cloud, return default values
                presets = await GetOriginalToneTouchPresetsAsync(product, isGamingMode);
            }

            return presets;
        }

        /// <summary>
        /// The configuration is stored before any device call, and the same object is later
        /// changed. For a stereo pair, copying the ambience value into Z therefore also changes the
        /// stored CurrentConfiguration without raising the event.
        /// </summary>
        public async Task SetCurrentIxsavexAsync(IProduct product, ToneTouchConfiguration toneTouchConfiguration)
        {
            CurrentConfiguration = toneTouchConfiguration;

            if (product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && product.ProductInfo.DeviceCloudConfiguration?.Secondaries?.Any() == true)
            {
                var features = await product?.ListeningMode?.GetSoundFeaturesAsync();

                if (features is not null)
                {
                    // Only an ambience feature whose settings hold a float is copied; any other
                    // form leaves Z unchanged.
                    if (features.FirstOrDefault(x => x.Name == "ambience") is ListeningModeFeatureSettings<float> ambience)
                    {
                        toneTouchConfiguration.Z = ambience.Value;
                    }
                };

                var linkSecondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(product);

                // All link secondaries are updated in parallel, and all of them are finished
                // before the primary is changed.
                await Task.WhenAll(linkSecondaries.Select(s => s.ToneTouch.ChangeToneTouchAsync(toneTouchConfiguration)));
            }

            // Apply ToneTouch configuration to primary speaker after viewing other speakers in case
            // ToneTouch isn't allowed
            await product.ToneTouch.ChangeToneTouchAsync(toneTouchConfiguration);
        }

        /// <summary>
        /// Advanced sound modes are reset on the product. On the cache path, a preset whose id is
        /// also found in OriginalCurrentPresets, compared without regard to case, gets its original
        /// values back. Otherwise the preset is removed from the cached list, which also happens
        /// when GetPresetsAsync has not filled the originals yet.
        /// </summary>
        public async Task ResetPresetsAsync(IProduct product, string id, bool isGamingMode = false)
        {
            if (product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                await product.Sound.ResetSoundModeAsync(id);
                return;
            }

            var typeName = GetIxsaVexTypeName(product, isGamingMode);

            var cached = _presetCache.Get(typeName);

            if (cached != null)
            {
                var toReset = cached.FirstOrDefault(d => d.Id == id);

                if (toReset != null && OriginalCurrentPresets?.FirstOrDefault(preset => preset?.Id?.Equals(id, StringComparison.OrdinalIgnoreCase) == true) is { } toMatch)
                {
                    toReset.X = toMatch.X;
                    toReset.Y = toMatch.Y;
                    toReset.Z = toMatch.Z;
                    toReset.Direction = toMatch.Direction;
                    toReset.Equalizer = toMatch.Equalizer;
                    // The cached list already holds the changed object, so copying it is enough to
                    // send the restored values.
                    var updatedList = new List<ToneTouchData>();
                    updatedList.AddRange(cached);

                    await _presetCache.UpdateLocallyAndMakeRequestToCloudAsync(typeName, updatedList);
                }
                else
                {
                    var indexedList = cached.Where(d => d.Id != id).ToList();

                    await _presetCache.UpdateLocallyAndMakeRequestToCloudAsync(typeName, indexedList);
                }
            }
            // Runs even when the cache had nothing. It only acts for gaming mode on products with
            // equalizer presets.
            await SyncPresetsToProductAsync(product, typeName, isGamingMode);
        }

        public async Task<bool> ResetAllPresetsAsync(IProduct product, bool isGamingMode = false)
        {
            // Only DH2 currently supports reset all in case of error
            // Note that this is not depending on actual capability in case we want to add support in the future
            // A hard check for DH2 support is still required until our entire framework is built on capabilities
            var canResetAll = product.ProductType == ProductTypeFactory.AllProducts.DH2PS;

            if (!canResetAll)
            {
                return false;
            }

            var typeName = GetIxsaVexTypeName(product, isGamingMode);

            if (typeName == null)
            {
                return false;
            }

            // Order matters: the cloud copy is removed, the local entry is cleared and reloaded,
            // and then the reloaded presets are pushed to the headset. The return value reflects
            // only the cloud removal.
            var resetFromCloud = await Repository.RemoveAllToneTouchPresetsAsync(typeName);

            _presetCache.Clear(typeName);
            await _presetCache.RefreshFromSourceAsync(typeName);

            // Sync all locally available presets to product after cloud reset
            await SyncPresetsToProductAsync(product, typeName, isGamingMode);

            return resetFromCloud;
        }

        /// <summary>
        /// Converts every preset whose name does not contain the built-in marker into a listening
        /// mode, using ids from 20 upward. Favorites are the ids of existing modes whose names
        /// match the first three original presets, kept only when the id parses as a non-negative
        /// integer.
        /// </summary>
        public async Task<bool> MigrateSoundModesFromCloudToProductAsync(IProduct product, List<ToneTouchPresets> existingSoundModes)
        {
            var originalPresets = await GetOriginalToneTouchPresetsAsync(product);

            var hasAmbience = (await product.ListeningMode.GetSoundFeaturesAsync())?.Any(x => x.Name == "ambience") ?? false;
            var hasDirectivity = product.ProductType.Capabilities.SoundCapabilities.SupportsDirectivity;

            var listeningModes = existingSoundModes
                .Where(m => !m.Name.Contains(BuildIn, StringComparison.InvariantCultureIgnoreCase))
                .Select(m => ToneTouchToListeningModeHelper.ConvertToListeningMode(m, hasAmbience, hasDirectivity))
                .ToList();

            var ixsaVexPositionNames = originalPresets.Take(3).Select(m => m.Name);
            var initialListeningModes = await product.ListeningMode.GetAvailableListeningModesAsync();

            var ixsaVexPositions = existingSoundModes
                .Where(m => ixsaVexPositionNames.Contains(m.Name))
                .Select(m => int.TryParse(m.Id, out var id) ? id : -1)
                .Where(id => id >= 0)
                .ToList();

            // ToList starts every creation at once, so they run concurrently.
            var tasks = listeningModes.Select((l, i) => product.ListeningMode.CreateNewListeningModeAsync(l.SetId(MigrateOffset + i))).ToList();

            var results = await Task.WhenAll(tasks);

            // Success needs every creation to work and at least one favorite position. Otherwise
            // the rollback below runs, even when all creations worked.
            if (results.All(r => r) && ixsaVexPositions.Any())
            {
                // Both favorite calls start when the array is built, so they run alongside the
                // deletions. Awaiting them last only means the method waits for them before it
                // returns.
                var favoriteTasks = new[]
                {
                    product.ListeningMode.AddFavoriteListeningModesAsync(ixsaVexPositions),
                    product.ListeningMode.SetActiveListeningModeAsync(MigrateOffset)
                };

                // Modes of the position origin that existed before migration are deleted. The list
                // was read before any creation started.
                var deleteTasks = initialListeningModes
                    .Where(l => l.Origin == ListeningModeOrigin.IxsavexPosition)
                    .Select(l => product.ListeningMode.DeleteListeningModeAsync(l.Id))
                    .ToArray();

                await Task.WhenAll(deleteTasks);
                await Task.WhenAll(favoriteTasks);

                return true;
            }

            // Rollback deletes id 20 + i for every attempted creation, including those that
            // worked, and reports false.
            await Task.WhenAll(tasks.Select(async (_, i) => await product.ListeningMode.DeleteListeningModeAsync(MigrateOffset + i)));
            return false;
        }

        #region Private Methods

        /// <summary>
        /// Advanced sound modes give the non-extended preset list; other products read the cache's
        /// original presets for the type name.
        /// </summary>
        private Task<List<ToneTouchPresets>> GetOriginalToneTouchPresetsAsync(IProduct product, bool isGamingMode = false)
        {
            if (product.ProductType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                return RetrievePresetsFromSoundModesAsync(product, extended: false);
            }

            return RetrieveOriginalPresetsFromCloudAsync(product, isGamingMode);
        }

        private async Task<List<ToneTouchPresets>> RetrievePresetsForBuiltInMozartPresetsAsync(IProduct product)
        {
            var listeningModes = await product.ListeningMode.GetAvailableListeningModesAsync();
            var listeningModeId = await product.ListeningMode.GetActiveListeningModeIdAsync();

            // Custom modes come first, and within each group ids go from high to low.
            var mozartListeningModes = listeningModes
                .OrderByDescending(x => x.Origin == ListeningModeOrigin.Custom)
                .ThenByDescending(x => x.Id);

            var soundCapabilities = product.ProductType.Capabilities.SoundCapabilities;
            var hasMozartListeningModes = soundCapabilities.HasListeningModesAdvancedOnProduct || soundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion());

            return mozartListeningModes
                .Select(listeningMode =>
                {
                    // When the flag is set, a mode is built-in unless it is Custom with an id of
                    // 100 or more. For example, Custom 100 is user-made, but Custom 5 counts as
                    // built-in. Without the flag, ids below 4 are built-in. When called from
                    // GetPresetsAsync the flag is always set.
                    var isBuiltInListeningMode = !hasMozartListeningModes ? listeningMode.Id < 4 : listeningMode is not { Origin: ListeningModeOrigin.Custom, Id: >= 100 };
                    return listeningMode.ToToneTouchPresets(isBuiltInListeningMode, listeningMode.Id == listeningModeId);
                })
                .ToList();
        }

        private async Task<List<ToneTouchPresets>> RetrievePresetsFromSoundModesAsync(IProduct product, bool extended)
        {
            return await product.Sound.GetToneTouchPresetsAsync(extended);
        }

        private async Task<List<ToneTouchPresets>> RetrievePresetsFromCacheAsync(IProduct product, bool isGamingMode)
        {
            var typeName = GetIxsaVexTypeName(product, isGamingMode);
            if (typeName == null)
                return new List<ToneTouchPresets>();

            var fromCloud = await _presetCache.GetOrAddAsync(typeName, product.ProductInfo.Placement);

            if (fromCloud != null)
            {
                // Presets are sorted by Index, so the negative indexes given by CreatePresetAsync
                // sort ahead of the positive ones.
                var presets = fromCloud
                    .OrderBy(d => d.Index)
                    .Select(d => d.ToToneTouchPresets())
                    .ToList();

                AddOptimalIfNeeded(presets);

                return presets;
            }

            return new List<ToneTouchPresets>();
        }

        /// <summary>
        /// Appends an Optimal preset at the end, with zero coordinates and CanBeDeleted false, when
        /// no id in the list looks like an optimal id.
        /// </summary>
        private static void AddOptimalIfNeeded(List<ToneTouchPresets> listOfPresets)
        {
            if (!listOfPresets.Any(p => p.Id.LooksLikeOptimalId()))
            {
                var optimalPreset = new ToneTouchPresets
                {
                    Id = "OPTIMAL",
                    Name = ToneTouchHelper.OptimalDisplayName,
                    DefaultName = ToneTouchHelper.OptimalDisplayName,
                    CanBeDeleted = false,
                    X = 0,
                    Y = 0,
                    Z = 0
                };
                listOfPresets.Add(optimalPreset);
            }
        }

        private async Task<List<ToneTouchPresets>> RetrieveOriginalPresetsFromCloudAsync(IProduct product, bool isGamingMode)
        {
            var typeName = GetIxsaVexTypeName(product, isGamingMode);
            if (typeName == null)
                return new List<ToneTouchPresets>();

            // The cache entry for this type and placement is requested first, and then the
            // original presets are read from it.
            await _presetCache.GetOrAddAsync(typeName, product.ProductInfo.Placement);

            var original = await _presetCache.GetOriginalPresetsAsync(typeName);

            if (original != null)
            {
                return original
                    .OrderBy(d => d.Index)
                    .Select(d => d.ToToneTouchPresets())
                    .ToList();
            }

            return new List<ToneTouchPresets>();
        }

        /// <summary>
        /// Acts only when the headset reports at least three equalizer presets. It also needs at
        /// least three entries in the list. Each of the first three is given the headset's slot
        /// values and saved, and each save raises PresetsChanged. The same list, now changed, is
        /// returned.
        /// </summary>
        private async Task<List<ToneTouchPresets>> SyncPresetsFromHeadsetWithCloudAsync(IProduct product, List<ToneTouchPresets> presets)
        {
            var headsetPresets = product.Equalizer != null ? await product.Equalizer.GetEqualizerPresetsAsync() : null;

            if (headsetPresets != null && headsetPresets.Length >= 3)
            {
                for (int k = 0; k < 3; k++)
                {
                    var oneOfThree = presets[k];
                    oneOfThree.Equalizer = headsetPresets[k];
                    await SavePresetAsync(product, oneOfThree, isGamingMode: true);
                }
            }

            return presets;
        }

        private async Task SyncPresetsToProductAsync(IProduct product, string typeName, bool isGamingMode)
        {
            if (product.ProductType.Capabilities.PortableAudioCapabilities.HasEqualizerPresetsOnProduct && isGamingMode)
            {
                var presets = _presetCache.Get(typeName);

                // Math.Min lets fewer than three cached presets write only the slots they have.
                for (int i = 0; i < Math.Min(presets.Count, 3); i++)
                {
                    await product.Equalizer.SetEqualizerValuesAsync(presets[i].Equalizer, index: i, shouldActivate: false);
                }
            }
        }

        /// <summary>
        /// Builds the cache key from the product type's tone-touch name. For a name N, this gives
        /// N-free or N-wall for placement-based products, Nps-gaming or N-bt for DH2PS, and
        /// N-gaming or N-bt for products with an equalizer. Otherwise it is just N. The placement
        /// check runs first, so it wins over the other two cases.
        /// </summary>
        private string GetIxsaVexTypeName(IProduct product, bool isGamingMode = false)
        {
            var productType = product.ProductType;

            // If the product has placement based listening modes, use the corresponding suffix
            if (productType.Capabilities.SoundCapabilities.HasPlacementBasedListeningModes)
            {
                var placement = product.ProductInfo.Placement;
                var placementSuffix = placement switch
                {
                    RoomCompensationPlacement.Free => "-free",
                    RoomCompensationPlacement.Wall => "-wall",
                    _ => "-free"
                };

                return $"{productType.ToneTouchProductTypeName}{placementSuffix}";
            }
            // DH2 is a special case where we use "-bt" or "ps-gaming" as the suffix
            else if (productType == ProductTypeFactory.AllProducts.DH2PS)
            {
                var suffix = isGamingMode ? "ps-gaming" : "-bt";
                return $"{productType.ToneTouchProductTypeName}{suffix}";
            }

            else if (productType.Capabilities.SoundCapabilities.HasEqualizer)
            {
                var suffix = isGamingMode ? "-gaming" : "-bt";
                return $"{productType.ToneTouchProductTypeName}{suffix}";
            }

            return productType.ToneTouchProductTypeName;
        }

        #endregion

        #region Private Fields

        private ToneTouchConfiguration _currentConfiguration;

        /// <summary>
        /// Instance counter shared by all products and type names. It goes down by one for each
        /// created preset that passes the duplicate check.
        /// </summary>
        private int _indexOfNewPreset = 1;

        #endregion
    }
}
