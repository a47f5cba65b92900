/*
 * Declares the product collection: Products and OrderedProducts as read-only views, events for a
 * newly discovered product and for changes to the whole set, and calls to add a device from
 * ProductInfo, remove one with a reason, reorder, refresh hidden products, update product info,
 * and look a product up by jabber id or serial number.
 */
using OneApp.Core.Events;
using OneApp.Core.Models.Product;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IProductList
    {
        event EventHandler<ProductEventArgs>? DiscoveredProductAdded;
        event EventHandler<ReadOnlyCollectionChangedEventArgs<IProduct>>? OnAllProductsChanged;
        IReadOnlyCollection<IProduct> OrderedProducts { get; }

        /// <summary>
        /// reason is optional here.
        /// </summary>
        Task<bool> RemoveProductAsync(IProduct product, string reason = "");
        /// <summary>
        /// The result is nullable, so callers must check whether a product came back.
        /// </summary>
        Task<IProduct?> AddDeviceToAccountAsync(ProductInfo productInfo);
        void UpdateOrderedProducts(List<IProduct> list, bool shouldUpdateOrder);
        void UpdateHiddenProducts();
        Task UpdateProductInfoAsync(ProductInfo productInfo);
        IReadOnlyCollection<IProduct> Products { get; }
        /// <summary>
        /// Both lookups return a nullable IProduct, so callers must handle no match.
        /// </summary>
        IProduct? ResolveByJabberId(string jabberId);
        IProduct? ResolveBySerialNumber(string serialNumber);
    }
}
