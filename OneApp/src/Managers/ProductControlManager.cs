/*
 * Signals tile reloads through a subject: a reload request emits true only when its product equals
 * the one last set as shown, and the reload acknowledgement emits false.
 */
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.Product;
using System.Reactive.Subjects;

namespace OneApp.Managers;

public class ProductControlManager : IProductControlManager
{
    /// <summary>
    /// Starts false; each new subscriber first receives the latest value.
    /// </summary>
    public BehaviorSubject<bool> ShouldReloadTilesBehavior { get; } = new BehaviorSubject<bool>(false);

    private ProductInfo _productInfo;

    public void HasReloadedProductControlTiles()
    {
        ShouldReloadTilesBehavior.OnNext(false);
    }

    public void ReloadProductControlTiles(ProductInfo productInfo)
    {
        if (productInfo.Equals(_productInfo))
        {
            ShouldReloadTilesBehavior.OnNext(true);
        }

    }

    public void SetCurrentShownProduct(ProductInfo productInfo)
    {
        _productInfo = productInfo;
    }
}
