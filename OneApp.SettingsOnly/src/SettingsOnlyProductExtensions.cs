using OneApp.Core.Interfaces;
using OneApp.SettingsOnly.Interfaces;
using OneApp.SettingsOnly.Models;

namespace OneApp.SettingsOnly;

/// <summary>
/// Extension methods to get product specific SettingsOnly communicators from a base Product
/// </summary>
public static class SettingsOnlyProductExtensions
{
    /// <summary>
    /// Get a giving SettingsOnly communicator for a product, or throw an exception if the product cannot give the specific communicator
    /// </summary>
    public static ISettingsOnlyProductApi GetSettingsOnlyProductCommunicator(
        this IProduct product,
        bool throwExceptionIfUnableToObtainSettingsOnlyCommunicator = true
    )
    {
        // Both checks must pass: the product has to implement ISettingsOnlyCapableProduct and its
        // SettingsOnlyProductApi must be non-null.
        if (product is ISettingsOnlyCapableProduct settingsOnlyCapableProduct && settingsOnlyCapableProduct.SettingsOnlyProductApi is { } settingsOnlyProductCommunicator)
        {
            return settingsOnlyProductCommunicator;
        }

        // With the flag false the caller gets null instead of an exception, so it must null-check
        // the result.
        if (throwExceptionIfUnableToObtainSettingsOnlyCommunicator)
        {
            throw new InvalidOperationException($"Could not resolve product '{product}' to a SettingsOnly capable product");
        }

        return null;
    }
}
