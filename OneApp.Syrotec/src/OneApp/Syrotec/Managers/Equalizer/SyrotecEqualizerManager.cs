/*
 * Bridges a five-band UI equalizer and the ten-band equalizer API of a
 * SyrotecPortableAudioProduct. Reads take the device's gain pairs, keep every other gain and
 * rescale them for the UI. Writes rescale the UI values and interpolate the device bands in
 * between. Changes made on the device reach subscribers through EqualizerChanged, which OnLoad
 * wires to the API and CleanUp unwires, so the two calls must come in pairs. When there is no
 * Syrotec product or no API, reads return five zeros or null and writes return false.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Syrotec.Api;
using OneApp.Core.Models.Product.Equalizer;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Sources;
using OneApp.Sources.Models;
using OneApp.Core.Models.Product;
using OneApp.Sources.Models.AudioService;

namespace OneApp.Syrotec.Managers.Equalizer
{
    public class SyrotecEqualizerManager : PortableAudioProductManagerBase, IProductEqualizerManager
    {
        /// <summary>
        /// Static because the static Convert logs through it; one logger is shared by every
        /// instance.
        /// </summary>
        private static ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecEqualizerManager));

        public SyrotecEqualizerManager()
        {
        }

        /// <summary>
        /// Re-read on every call, so a product that is not a SyrotecPortableAudioProduct, or no
        /// product at all, sends each method down its no-API branch.
        /// </summary>
        private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

        public event EventHandler<EqualizerChangedEvent>? EqualizerChanged;

        /// <summary>
        /// Never returns null: either the converted device gains or five zeros.
        /// </summary>
        public async Task<List<int>> GetEqualizerValuesAsync()
        {
            var eqApi = Product?.EqualizerApi;
            if (eqApi is not null)
            {
                // Falls back to five flat bands when the device data is too short to convert.
                var converted = Convert(await eqApi.GetEqualizerValuesAsync()) ?? [0, 0, 0, 0, 0];
                return converted;
            }

            return [0, 0, 0, 0, 0];
        }

        /// <summary>
        /// The five UI bands are scaled to the device range and spread over the ten device bands.
        /// </summary>
        public async Task<bool> SetEqualizerValuesAsync(List<int> values, int index = -1, bool shouldActivate = true)
        {
            var eqApi = Product?.EqualizerApi;
            // Without a Syrotec product or equalizer API nothing is sent and false is returned.
            if (eqApi is null)
            {
                return false;
            }

            // GainFor reads indexes 0 to 4 of this list, so it needs at least five values; a
            // shorter list makes the indexing throw.
            var apiValues = values.ScaleToApiValues();
            // The array order fixes the order of the pairs sent: UI bands land at positions 0, 2,
            // 4, 6 and 8 and interpolated bands at the odd positions, the same even positions
            // Convert reads back.
            var pairs = new[]
            {
                EqualizerBand.BassTreble, EqualizerBand.BassMidTreble, EqualizerBand.MidTreble,
                EqualizerBand.MidHighTreble, EqualizerBand.HighTreble, EqualizerBand.HighTrebleUpper,
                EqualizerBand.UpperHighTreble, EqualizerBand.UpperHighTrebleTop, EqualizerBand.TopTreble,
                EqualizerBand.TopFullRange
            }.Select(band => new EqualizerPair(band, GainFor(band, apiValues))).ToList();

            // index and shouldActivate are handed to the API unchanged.
            return await eqApi.SetEqualizerValuesAsync(pairs, index, shouldActivate);
        }

        /// <summary>
        /// Returns null both when there is no API and when the API yields no preset list, so null
        /// does not tell the caller which case happened.
        /// </summary>
        public async Task<List<int>[]?> GetEqualizerPresetsAsync()
        {
            var eqApi = Product?.EqualizerApi;
            if (eqApi is not null)
            {
                var presets = await eqApi.GetEqualizerPresetsAsync();
                if (presets is not null)
                {
                    var scaledPresets = presets
                        .Select(Convert)
                        .OfType<List<int>>()
                        .ToArray();
                    
                    // Fewer than three usable presets is treated as none; presets that failed
                    // conversion are dropped first by OfType.
                    return scaledPresets.Length >= 3 ? scaledPresets : null;
                }
            }

            return null;
        }

        /// <summary>
        /// The handler is attached before the base load runs; CleanUp must detach the same handler,
        /// or device changes keep invoking this manager.
        /// </summary>
        protected override void OnLoad()
        {
            var eqApiProducer = Product?.EqualizerApi;
            if (eqApiProducer is not null) eqApiProducer.EqualizerChanged += OnEqualizerChanged;

            base.OnLoad();
        }

        protected override void CleanUp()
        {
            var eqApiProducer = Product?.EqualizerApi;
            if (eqApiProducer is not null) eqApiProducer.EqualizerChanged -= OnEqualizerChanged;

            base.CleanUp();
        }

        /// <summary>
        /// Nothing is fetched up front; values are read on demand.
        /// </summary>
        protected override Task InitAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Needs at least nine pairs; only the gains at even indexes 0, 2, 4, 6 and 8 become the
        /// five UI bands.
        /// </summary>
        static List<int>? Convert(List<EqualizerPair> values)
        {
            // A shorter payload is logged in full and null is returned, which callers treat as no
            // data.
            if (values.Count < 9)
            {
                _logger.Error($"Received bad eq-values: [{string.Join(", ", values)}]");
                return null;
            }

            
            return new List<int>
            {
                values[0].Gain,
                values[2].Gain,
                values[4].Gain,
                values[6].Gain,
                values[8].Gain
            }.ScaleToUIValues();
        }

        /// <summary>
        /// Payloads that fail conversion are dropped after Convert logs them, so subscribers only
        /// receive converted lists, tagged with the version the device reported.
        /// </summary>
        private void OnEqualizerChanged(object? sender, (int version, List<EqualizerPair> pairs) e)
        {
            var values = Convert(e.pairs);
            if (values is not null)
                EqualizerChanged?.Invoke(sender, new EqualizerChangedEvent(e.version, values));
        }

        /// <summary>
        /// Maps each of the ten device bands to a gain from the five scaled values; a band outside
        /// the ten cases gets 0.
        /// </summary>
        private int GainFor(EqualizerBand band, List<int> values)
        {
            // In-between bands average their two neighbours, e.g. 3 and 4 give 3.5, which rounds
            // to 4 (Math.Round rounds halves to even).
            var gain = band switch
            {
                EqualizerBand.BassTreble => values[0],
                EqualizerBand.BassMidTreble => (values[0] + values[1]) / 2.0f,
                EqualizerBand.MidTreble => values[1],
                EqualizerBand.MidHighTreble => (values[1] + values[2]) / 2.0f,
                EqualizerBand.HighTreble => values[2],
                EqualizerBand.HighTrebleUpper => (values[2] + values[3]) / 2.0f,
                EqualizerBand.UpperHighTreble => values[3],
                EqualizerBand.UpperHighTrebleTop => (values[3] + values[4]) / 2.0f,
                EqualizerBand.TopTreble => values[4],
                EqualizerBand.TopFullRange => values[4] / 2.0f,
                _ => 0.0f
            };
            // TopFullRange halves the top band: 6 gives 3, while 5 gives 2.5, which rounds to the
            // even 2.
            return (int)System.Math.Round(gain);
        }
    }
}
