/*
 * Helpers for tone-touch presets. They compare coordinates, pick a product's default Z value, and
 * convert stored data or listening modes into ToneTouchPresets with their reset and delete flags.
 * They also recognise the primary preset id, which is "OPTIMAL" normally and "Gaming" in dark
 * mode.
 */
using System;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Helpers
{
    public static class ToneTouchHelper
    {
        public const string OptimalId = "OPTIMAL";

        public static string OptimalDisplayName => FeatureResources.PresetOptimalLabel;

        /// <summary>
        /// Returns false if either side is null. Otherwise X, Y and, unless ignoreZValue is set, Z
        /// are each compared with NearlyEqual at 0.01.
        /// </summary>
        public static bool AreEqual(IHaveIxsavexCoordinates one, IHaveIxsavexCoordinates other, bool ignoreZValue = false)
        {
            return one != null && other != null &&
                   Numerics.NearlyEqual(one.X, other.X, 0.01) &&
                   Numerics.NearlyEqual(one.Y, other.Y, 0.01) &&
                   (ignoreZValue || Numerics.NearlyEqual(one.Z, other.Z, 0.01));
        }

        /// <summary>
        /// Portable products and JalnoRoEdge use Z = 0, and all others use 0.5.
        /// </summary>
        public static double GetZValue(IProduct product)
        {
            if (product.ProductType.IsPortableProduct)
            {
                return 0d;
            }

            if (product.ProductType.Equals(ProductTypeFactory.AllProducts.JalnoRoEdge))
            {
                return 0d;
            }

            return 0.5;
        }

        /// <summary>
        /// A preset with a non-empty DefaultPresetName counts as original, which makes it
        /// resettable but not deletable. The optimal preset, matched case-insensitively, is never
        /// deletable either. Example: Name "Mine" with an empty DefaultPresetName gives Original
        /// false, CanBeReset false and CanBeDeleted true.
        /// </summary>
        public static ToneTouchPresets ToToneTouchPresets(this ToneTouchData data, bool isActive = false)
        {
            var isOriginal = !string.IsNullOrEmpty(data.DefaultPresetName);

            return new ToneTouchPresets
            {
                Name = data.Name,
                DefaultName = data.DefaultPresetName,
                Id = data.Name,
                X = data.X,
                Y = data.Y,
                Z = data.Z,
                Equalizer = data.Equalizer,
                Direction = data.Direction,
                Original = isOriginal,
                CanBeReset = isOriginal,
                CanBeDeleted = !LooksLikeOptimalId(data.Name) && !isOriginal,
                IsActive = isActive
            };
        }

        public static bool LooksLikeOptimalId(this string id)
        {
            return string.Equals(id, OptimalId, StringComparison.CurrentCultureIgnoreCase);
        }

        public static bool LooksLikeGaming(string id)
        {
            return string.Equals(id, "Gaming", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// In dark mode only "Gaming" is primary, matched with invariant culture; otherwise only
        /// the OPTIMAL id is primary.
        /// </summary>
        public static bool IsPrimaryPreset(string id, bool isDarkMode)
        {
            if (isDarkMode)
            {
                return LooksLikeGaming(id);
            }

            return LooksLikeOptimalId(id);
        }

        /// <summary>
        /// Unlike AreEqual, a null on either side counts as a match. Each axis must differ by
        /// strictly less than 0.001.
        /// </summary>
        public static bool DoPresetsMatch(ToneTouchPresets preset1, ToneTouchPresets preset2)
        {
            if (preset1 != null && preset2 != null)
            {
                var marginOfError = 0.001;

                return Math.Abs(preset1.X - preset2.X) < marginOfError && Math.Abs(preset1.Y - preset2.Y) < marginOfError &&
                       Math.Abs(preset1.Z - preset2.Z) < marginOfError;
            }

            return true;
        }

        /// <summary>
        /// Builds the preset through ToneTouchToListeningModeHelper, then overrides IsActive,
        /// Original and CanBeDeleted. CanBeReset keeps whatever value that helper set.
        /// </summary>
        public static ToneTouchPresets ToToneTouchPresets(this ListeningMode listeningMode, bool isOriginal, bool isActive)
        {
            var preset = ToneTouchToListeningModeHelper.ConvertToToneTouchPreset(listeningMode);
            preset.IsActive = isActive;
            preset.Original = isOriginal;
            preset.CanBeDeleted = !isOriginal;
            return preset;
        }
    }
}
