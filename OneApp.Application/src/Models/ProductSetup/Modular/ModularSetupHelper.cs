/*
 * Answers whether one modular setup step is complete for a product: speakers connected, TV
 * integration, remote pairing, stand calibration or stand presence. Each check returns false for a
 * null product instead of throwing. Otherwise it awaits the matching product service and returns
 * that answer.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Application.Models.ProductSetup.Modular;

public static class ModularSetupHelper
{
    public static async Task<bool> IsExternalSpeakersSetupDoneAsync(IProduct? product)
    {
        if (product == null)
        {
            return false;
        }

        return await product.Output.AreSpeakersConnectedAsync();
    }

    public static async Task<bool> IsTVIntegrationDoneAsync(IProduct? product)
    {
        if (product == null)
        {
            return false;
        }

        return await product.ContentTrigger.IsLgIntegratedAsync(false);
    }

    public static async Task<bool> IsRemotePairSetupDoneAsync(IProduct? product, bool useCachedValue = true)
    {
        if (product == null)
        {
            return false;
        }

        // useCachedValue defaults to true and is passed on unchanged to the pairing query.
        return await product.RemoteSetup.IsRemoteControlPairedAsync(useCachedValue);
    }

    public static async Task<bool> IsStandCalibratedAsync(IProduct? product)
    {
        if (product == null)
        {
            return false;
        }

        return await product.TvStand.IsStandCalibratedAsync();
    }

    public static async Task<bool> IsStandConnectedAsync(IProduct? product)
    {
        if (product == null)
        {
            return false;
        }

        var standResult = await product.TvStand.GetStandInfoAsync();
        // A null stand result and a result without a stand both count as not connected.
        return standResult?.GotStand ?? false;
    }
}
