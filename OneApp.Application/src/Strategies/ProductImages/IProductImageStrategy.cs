/*
 * Maps an earbud connected-state value to the product image type to show for it.
 */
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Images;

namespace OneApp.Application.Strategies.ProductImages;

public interface IProductImageStrategy
{
    ProductImageType GetImage(EarbudElementsConnectedStatesEnum state);
}
