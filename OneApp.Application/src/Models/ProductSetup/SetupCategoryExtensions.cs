/*
 * Adds IsUndetermined to SetupCategory: true for exactly the general, connected-audio and
 * legacy-audio undetermined categories, false for every other value.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Application.Models.ProductSetup
{
    public static class SetupCategoryExtensions
    {
        public static bool IsUndetermined(this SetupCategory setupCategory)
        {
            return setupCategory == SetupCategory.UndeterminedSetupCategory 
                   || setupCategory == SetupCategory.UndeterminedConnectedAudioSetupCategory
                   || setupCategory == SetupCategory.UndeterminedLegacyAudioSetupCategory;
        }
    }
}
