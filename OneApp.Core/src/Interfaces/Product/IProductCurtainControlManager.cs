using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Curtain;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the curtain position on a product
/// </summary>
public interface IProductCurtainControlManager
{
    /// <summary>
    /// Event fired when the products curtain position has changed
    /// </summary>
    event EventHandler<CurtainStatus> CurtainPositionChanged;

    /// <summary>
    /// Fetches the current status of the curtain position.
    /// </summary>
    /// <returns>Result from the product about the current curtain position. Null if an error occurs.</returns>
    Task<CurtainStatus> GetCurtainPositionAsync();

    /// <summary>
    /// Sets the curtain position on the product
    /// </summary>
    /// <param name="curtainPosition">Position to set for the current product</param>
    /// <returns>True if the request was successful, otherwise false.</returns>
    Task<bool> SetCurtainPositionAsync(CurtainPosition curtainPosition);
}
