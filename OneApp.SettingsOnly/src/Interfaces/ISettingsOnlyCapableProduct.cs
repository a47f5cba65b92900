using OneApp.SettingsOnly.Models;

namespace OneApp.SettingsOnly.Interfaces;

/// <summary>
/// Marks a product that exposes the settings-only device API.
/// </summary>
internal interface ISettingsOnlyCapableProduct
{
    ISettingsOnlyProductApi SettingsOnlyProductApi { get; }
}
