/*
 * Contract for tracking which product is shown and signalling, through a bool subject, when its
 * control tiles need reloading.
 */
using System.Reactive.Subjects;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.ProductControl;

public interface IProductControlManager
{
  BehaviorSubject<bool> ShouldReloadTilesBehavior { get; }

  void SetCurrentShownProduct(ProductInfo productInfo);
  void ReloadProductControlTiles(ProductInfo productInfo);
  void HasReloadedProductControlTiles();
}
