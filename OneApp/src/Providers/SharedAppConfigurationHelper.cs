/*
 * Picks a release or an integration base address from the UseReleaseEndpointValue toggle, which is
 * read on every call, so a toggle change applies from the next call on.
 */
using OneApp.Core.Interfaces.Managers.ABToggles;

namespace OneApp.Providers;

public class SharedAppConfigurationHelper
{
    private readonly IABToggleManager _abTogglesManager;

    public SharedAppConfigurationHelper(IABToggleManager abToggleManager)
    {
        _abTogglesManager = abToggleManager;
    }

    public string GetAppCenterBaseUrl()
    {
        if (_abTogglesManager.FeatureFlagABToggles.UseReleaseEndpointValue)
        {
            return "https://cloud.audiovendor.example";
        }

        return "https://int-cloud.audiovendor.example";
    }
}
