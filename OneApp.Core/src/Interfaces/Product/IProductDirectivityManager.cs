using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SweetSpot;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the directivity and ambience on the current product
/// </summary>
public interface IProductDirectivityManager
{
    /// <summary>
    /// Gets the products current suitable directivity as stored on the products
    /// </summary>
    /// <returns>Contains the settings and also possibilities for directivity on the product.</returns>
    public Task<DirectivityState> GetDirectivityAsync();

    /// <summary>
    /// Sets the wanted directivity on the product
    /// </summary>
    /// <param name="directivity">The wanted directivity choice, if setting custom, an additional value needs to be send to the product for custom directivity, this only applys for Vipa.</param>
    public Task<bool> SetDirectivityAsync(DirectivityState directivity);

    /// <summary>
    /// Gets the current ambience level on the product.
    /// </summary>
    /// <returns>If an exception occurs then will be '-1'.</returns>
    public Task<float> GetAmbienceAsync();

    /// <summary>
    /// Sets the ambience level on the product
    /// </summary>
    /// <param name="level">The wanted ambience level, must be in the range proposed with min and max ambience details from product.</param>
    public Task SetAmbienceAsync(float level);

    /// <summary>
    /// Fetches the sweet spot details from the product.
    /// </summary>
    /// <param name="cancellationToken">Can be used to cancel the waiting operations.</param>
    Task<SweetSpotLimits> GetSweetSpotLimitsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Fetches the sweet spot details from the product
    /// </summary>
    /// <param name="cancellationToken">Can be used to cancel the waiting operations.</param>
    public Task<SweetSpot> GetSweetSpotAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Sets the wanted sweet spot on the product
    /// </summary>
    /// <param name="sweetSpot">The wanted sweet spot, must be inside of the min and max supported set on the product.</param>
    /// <param name="cancellationToken">Can be used to cancel the waiting operations.</param>
    Task<bool> SetSweetSpotAsync(SweetSpot sweetSpot, CancellationToken cancellationToken = default);

    /// <summary>
    /// Resets the sweet spot to the products default
    /// </summary>
    /// <param name="cancellationToken">Can be used to cancel the waiting operations.</param>
    public Task<bool> ResetSweetSpotAsync(CancellationToken cancellationToken = default);
}
