/*
 * Contract for tracking which products have software updates. It checks a product for an update,
 * with an option to force the check, lists products that have updates and removes products from
 * that list, and checks whether an update has since been applied. It is disposable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Session;

public interface IUpdateSession : IDisposable
{
  Task<UpdateSessionProductInfo> DoesThisProductHaveAnUpdateAsync(IProduct product, bool forceUpdateCheck = false, bool askingAfterUpdate = false);

  bool RemoveProductFromUpdatableList(ProductInfo product);

  List<IProduct> GetProductsWithUpdates();

  Task CheckForCAProductsWithSoftwareUpdatesAsync();

  bool HasProductsWithUpdates();

  Task CheckIfProductHasUpdatedAsync();

  Task HasThisProductBeenUpdatedAsync(IProduct product);
}
