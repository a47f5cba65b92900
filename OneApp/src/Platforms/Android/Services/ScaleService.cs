/*
 * Chooses an Android density bucket name for asset packages from the current activity's display
 * density, and tells whether that density is high enough for large images.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Models.Product;

namespace OneApp.Platforms.Android.Services
{
    public class ScaleService : IScaleService
    {
        public string GetAssetPackageScaleName(ProductType productType)
        {
            var existingDensity = GetDensity();

            if (existingDensity >= 4)
            {
                return "xxxhdpi";
            }
            else if (existingDensity >= 3)
            {
                return "xxhdpi";
            }
            else if (existingDensity is >= 2 and < 3)
            {
                // A density of 2.625 lands here and gives xhdpi, while 1.0 falls through to mdpi.
                return "xhdpi";
            }
            else if (existingDensity is >= 1.5f and < 2)
            {
                return "hdpi";
            }
            else
            {
                return "mdpi";
            }
        }

        public bool IsBigEnoughForBigImages()
        {
            return GetDensity() >= 3;
        }

        private float GetDensity()
        {
            // Uses 2 when there is no current activity or its metrics are missing, which maps to
            // xhdpi and is not enough for big images.
            return Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Resources?.DisplayMetrics?.Density ?? 2;
        }
    }
}
