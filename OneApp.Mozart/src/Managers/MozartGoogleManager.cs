/*
 * Reports whether Google is enabled on the product from the info API's accepted status.
 */
using OneApp.Core.Interfaces.Product;
using System.Threading.Tasks;
using OneApp.Mozart.Api.Info;

namespace OneApp.Mozart.Managers;

internal class MozartGoogleManager : IGoogleManager
{
    private MozartInfoApi _mozartInfoApi;

    public MozartGoogleManager(MozartInfoApi mozartInfoApi)
    {
        _mozartInfoApi = mozartInfoApi;
    }

    public async Task<bool> GetGoogleEnabledStatusAsync()
    {
        var response = await _mozartInfoApi.GetGoogleAcceptedStatus();

        if (!response.IsSuccessful)
        {
            return false;
        }

        // A failed request, a null result or a null Accepted value each count as not enabled.
        return response.Result?.Accepted ?? false;
    }
}
