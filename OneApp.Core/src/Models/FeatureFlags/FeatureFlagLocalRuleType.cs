namespace OneApp.Core.Models.FeatureFlags
{
    /// <summary>
    /// Local types.
    /// </summary>
    public enum FeatureFlagLocalRuleType
    {
        //The app version defined in the App.
        AppVersion,
        // Ios/Android
        AppPlatform,
        // The version of the product.
        ProductVersion,
        // P1d, PD10, etc.
        ProductType,
        SUPPORTED_MOBILE_OS_VERSION,
        SUPPORTED_PRODUCT_VERSION
    }
}
