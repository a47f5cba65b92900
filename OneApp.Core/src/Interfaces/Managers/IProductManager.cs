/*
 * Declares the manager for the selected products and product groupings. It keeps a selected
 * product and a selected control product, each with its own change event. It exposes several
 * filtered read-only collections and offers calls to select, remove, reload, put all products in
 * standby, look up by tag and set locations.
 */
using OneApp.Core.Events;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Product;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IProductManager
    {
        event EventHandler<EventArg<IProduct>>? SelectedProductChanged;
        event EventHandler<EventArg<IProduct>>? SelectedControlProductChanged;
        event EventHandler<EventArg<IProduct>>? SelectedProductNameChanged;
        event EventHandler<EventArg<IReadOnlyCollection<IProduct>>>? ProductsChanged;
        event EventHandler<IReadOnlyCollection<LocationItem>>? OnLocationsChanged;

        /// <summary>
        /// Has no setter, so it changes only through SetSelectedProduct, which returns a bool.
        /// SelectedControlProduct, by contrast, is nullable and settable.
        /// </summary>
        IProduct SelectedProduct { get; }
        IProduct? SelectedControlProduct { get; set; }
        IReadOnlyCollection<IProduct> AllProducts { get; }
        IReadOnlyCollection<IProduct> AllNotSettingsOnlyProducts { get; }
        IReadOnlyCollection<IProduct> AllPortableAudioProducts { get; }
        IReadOnlyCollection<IProduct> AllNotPortableAudioProducts { get; }
        bool DisconnectOnEnterBackground { get; set; }
        bool OpenSelectedProduct { get; set; }

        IList<IProduct> GetProductsByTag(string tagId);
        bool SetSelectedProduct(IProduct product);
        Task StandbyAllProductsAsync();
        /// <summary>
        /// reason is required here, unlike IProductList.RemoveProductAsync, where it is optional.
        /// </summary>
        Task<bool> RemoveProductAsync(IProduct product, string reason);
        void ReloadProductsList();
        /// <summary>
        /// Takes the same IReadOnlyCollection&lt;LocationItem&gt; type that OnLocationsChanged
        /// carries.
        /// </summary>
        void SetLocations(IReadOnlyCollection<LocationItem> locations);
    }
}
