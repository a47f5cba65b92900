/*
 * Pairs a list of control tiles with a condition, either synchronous or asynchronous, that decides
 * whether that list applies to a product. GetConditionalTileSetAsync walks the candidate sets in
 * order and returns the first whose condition holds, so list order sets priority.
 */
using OneApp.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Models.ProductControl.Configuration
{
    public class ProductControlTileSet
    {
        /// <summary>
        /// Each constructor fills only one of the two conditions; the other stays null.
        /// </summary>
        public ProductControlTileSet(Func<IProduct, object, bool> checkIfShouldBeUsed, IEnumerable<ProductControlTileConfiguration> tiles)
        {
            CheckIfShouldBeUsed = checkIfShouldBeUsed;
            Tiles = tiles;
        }
        public ProductControlTileSet(Func<IProduct, object, Task<bool>> checkIfShouldBeUsed, IEnumerable<ProductControlTileConfiguration> tiles)
        {
            CheckIfShouldBeUsedAsync = checkIfShouldBeUsed;
            Tiles = tiles;
        }

        public Func<IProduct, object, bool> CheckIfShouldBeUsed { get; }
        public Func<IProduct, object, Task<bool>> CheckIfShouldBeUsedAsync { get; }
        public IEnumerable<ProductControlTileConfiguration> Tiles { get; }

        /// <summary>
        /// Get a applicable tile set from a list of tilesets
        /// </summary>
        /// <param name="product"></param>
        /// <param name="tileSets"></param>
        /// <param name="token"></param>
        /// <returns>the active tile set</returns>
        public static async Task<ProductControlTileSet> GetConditionalTileSetAsync(IProduct product, IEnumerable<ProductControlTileSet> tileSets, System.Threading.CancellationToken? token = null)
        {
            if(product == null)
            {
                return null;
            }

            // The sets are enumerated directly, so tileSets must not be null. Cancellation is
            // checked before each set and ends the search with null rather than an exception.
            foreach (var checkTileSet in tileSets)
            {
                if(token?.IsCancellationRequested == true)
                {
                    return null;
                }

                // The sync check runs first. The async check is awaited only when the sync one is
                // absent or false. Both checks receive null as their second argument.
                if (checkTileSet.CheckIfShouldBeUsed?.Invoke(product, null) == true ||
                    checkTileSet.CheckIfShouldBeUsedAsync != null && await checkTileSet.CheckIfShouldBeUsedAsync.Invoke(product, null))
                {
                    return checkTileSet;
                }
            }

            // Null means no set matched, the product was null, or cancellation was requested.
            return null;
        }
    }
}
