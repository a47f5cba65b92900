/*
 * Maps the product directivity interface onto MozartDirectivityApi: directivity mode, ambience
 * level, and the sweet spot with its limits. Failures never throw from this layer. Getters log and
 * return a fallback (Stereo, 0f) or an Error sentinel, and setters return false or only log. The
 * sweet-spot limits are cached after the first successful fetch for the instance's lifetime. A
 * failed fetch is not cached, so the next call asks the device again.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Logging;
using OneApp.Mozart.Api.Sound;
using OneApp.Mozart.Extensions;

namespace OneApp.Mozart.Managers.Sound;

class MozartDirectivityManager : IProductDirectivityManager
{
    private readonly ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger("MozartDirectivityManager");
    private readonly MozartDirectivityApi _directivityApi;
    /// <summary>
    /// Null until GetSweetSpotLimitsAsync first succeeds. It is never cleared, so later limit
    /// changes on the device are not seen by this instance.
    /// </summary>
    private SweetSpotLimits _sweetSpotLimitsCache;

    public MozartDirectivityManager(MozartDirectivityApi directivityApi)
    {
        this._directivityApi = directivityApi;
    }

    public async Task<DirectivityState> GetDirectivityAsync()
    {
        MozartResponse<MozartDirectivity> result = await this._directivityApi.GetDirectivityAsync();

        if (result.IsSuccessful)
        {
            return Convert(result.Result);
        }

        this._logger.Warn("Failed gettin directivity: " + result.ResponseError?.Message);

        // The fallback matches a real stereo state, so callers cannot tell a failed read from an
        // actual Stereo reply.
        return DirectivityState.Stereo;
    }

    public async Task<bool> SetDirectivityAsync(DirectivityState directivity)
    {
        var result = await this._directivityApi.SetDirectivityAsync(Convert(directivity));

        // A null result does not match this property pattern, so it falls through and the method
        // returns true. Only an explicit unsuccessful response yields false.
        if (result is { IsSuccessful: false })
        {
            this._logger.Warn("Failed setting directivity: " + result.ResponseError?.Message);
            return false;
        }

        return true;
    }

    public async Task<float> GetAmbienceAsync()
    {
        var result = await this._directivityApi.GetAmbienceAsync();

        if (result.IsSuccessful)
        {
            return (float)result.Result;
        }

        this._logger.Warn("Failed getting ambience: " + result.ResponseError?.Message);
        // Zero is returned on failure, which is indistinguishable from a real ambience level of
        // zero.
        return 0f;
    }

    public async Task SetAmbienceAsync(float level)
    {
        var result = await this._directivityApi.SetAmbienceAsync(new MozartAmbience
        {
            Value = level
        });

        // Failures are only logged, and the caller receives no signal because the task completes
        // normally either way.
        if (!result.IsSuccessful)
        {
            this._logger.Warn("Failed setting ambience: " + result.ResponseError?.Message);
        }
    }

    public async Task<SweetSpotLimits> GetSweetSpotLimitsAsync(CancellationToken cancellationToken)
    {
        if (this._sweetSpotLimitsCache != null)
            return this._sweetSpotLimitsCache;

        var result = await this._directivityApi.GetSweetSpotLimitsAsync(cancellationToken);
        if (result.IsSuccessful)
        {
            // The assignment expression stores the new limits in the cache and returns them in one
            // step.
            return this._sweetSpotLimitsCache = new SweetSpotLimits(result.Result.DistanceMin, result.Result.DistanceMax, result.Result.Ratio);
        }

        // The Error sentinel is deliberately left out of the cache, so a later call retries the
        // request.
        return SweetSpotLimits.Error;
    }

    public async Task<SweetSpot> GetSweetSpotAsync(CancellationToken cancellationToken)
    {
        var result = await this._directivityApi.GetSweetSpotAsync(cancellationToken);
        if (result.IsSuccessful)
        {
            return new SweetSpot((float)result.Result.Left, (float)result.Result.Right);
        }

        return SweetSpot.Error;
    }

    public async Task<bool> SetSweetSpotAsync(SweetSpot sweetSpot, CancellationToken cancellationToken)
    {
        var result = await this._directivityApi.SetSweetSpotAsync(sweetSpot.Left, sweetSpot.Right, cancellationToken);
        return result.IsSuccessful;
    }

    public Task<bool> ResetSweetSpotAsync(CancellationToken cancellationToken)
    {
        // Reset is a plain set of SweetSpot.Default, so its result and failure handling are those
        // of SetSweetSpotAsync.
        return SetSweetSpotAsync(SweetSpot.Default, cancellationToken);
    }

    /// <summary>
    /// Both Convert overloads delegate to the extension mappings. This one serves
    /// GetDirectivityAsync, and the other builds the request body for SetDirectivityAsync.
    /// </summary>
    private DirectivityState Convert(MozartDirectivity directivity)
    {
        return directivity.Value.ToDirectivityState();
    }

    private MozartDirectivity Convert(DirectivityState directivity)
    {
        return new MozartDirectivity
        {
            Value = directivity.ToMozartDirectivity()
        };
    }
}
