using OneApp.Application.Models.Uwb;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.SweetSpot;

namespace OneApp.Application.Interfaces.Managers;

/// <summary>
/// Places the sound at the listener using UWB distance readings from the products.
/// </summary>
public interface ISweetSpotManager
{
    /// <summary>
    /// Checks if the product supports ComeCloserToMe, and directs the request to the appropriate underlying manager based on whether the test feature is used.
    /// </summary>
    /// <returns>>Result of checking support.</returns>
    Task<SweetSpotResult> CanBringSoundToMeAsync(IProduct product);

    /// <summary>
    /// Checks if the product currently has comecloserToMe enabled.
    /// </summary>
    Task<SweetSpotResult> HasBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken = default);

    /// <summary>
    /// Turns ComeCloserToMe for the given product on and acquires the initial measurement.
    /// </summary>
    /// <returns>A session that contains the intial measurement and can be used to get subsequent measurements.</returns>
    Task<(SweetSpotResult, ISweetSpotSession? session)> StartBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts the ComeCloserToMe indications for a product and returns the final sweet spot, which is the average of every measured value on the range between the minimum and maximum distance.
    /// The indications are turned off again after calculating the sweet spot or a failure occurs.
    /// </summary>
    /// <param name="product">The product that should indicate ComeCloserToMe.</param>
    /// <param name="cancellationToken">Cancels the wait for a sweet spot.</param>
    /// <returns>The sweet spot distance and limits, if ComeCloserToMe was successful.</returns>
    Task<(SweetSpotResult, SweetSpot?, SweetSpotLimits)> BringSoundToMeAsync(IProduct product, CancellationToken cancellationToken = default);

    /// <summary>
    /// Turns the feature off again, leaving the product as before BringSoundToMe.
    /// </summary>
    Task<SweetSpotResult> ResetBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken = default);
}

/// <summary>
/// A measuring run over one product or a pair; returned by StartBringSoundToMeAsync.
/// </summary>
public interface ISweetSpotSession
{
    IProduct PrimaryProduct { get; }

    /// <summary>
    /// Null when the session covers a single product.
    /// </summary>
    IProduct? SecondaryProduct { get; }

    IEnumerable<IProduct> Products { get; }

    /// <summary>
    /// How long a measurement may take before giving up.
    /// </summary>
    TimeSpan Timeout { get; }

    IUwbValueProcessor<float> PrimaryUwbValueProcessor { get; }

    /// <summary>
    /// Non-null even though SecondaryProduct may be null, so code must not treat its presence as
    /// proof of a pair.
    /// </summary>
    IUwbValueProcessor<float> SecondaryUwbValueProcessor { get; }

    /// <summary>
    /// Each call takes a fresh measurement from the session.
    /// </summary>
    Task<SweetSpot> GetSweetSpotAsync(CancellationToken cancellationToken = default);
}
