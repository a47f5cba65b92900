/*
 * Describes what a product's control page shows: fixed tiles, link types and card types,
 * conditional tile sets, and an optional async function that yields tiles for a given product. The
 * constructor replaces missing cards or sets with empty lists but keeps tiles and links exactly as
 * passed. Two flags mark a speaker bar shown as surround settings and the absence of a control
 * page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using System;

namespace OneApp.Core.Models.ProductControl.Configuration
{
    public class ProductControlConfiguration
    {
        /// <summary>
        /// Each read builds a fresh instance with empty tile, link and card lists and no
        /// conditional function.
        /// </summary>
        public static ProductControlConfiguration Empty => new ProductControlConfiguration(tiles: new List<ProductControlTileConfiguration>(), links: new List<ProductControlLinkTypes>(), cards: new List<ProductControlCardTypes>());

        public ProductControlConfiguration(IEnumerable<ProductControlTileConfiguration> tiles, IEnumerable<ProductControlLinkTypes> links, IEnumerable<ProductControlCardTypes> cards = null, IEnumerable<ProductControlTileSet> sets = null,
            Func<IProduct, Task<IEnumerable<ProductControlTileConfiguration>>> conditionalProductTiles= null)
        {
            Tiles = tiles;
            Links = links;
            // Cards and sets are never null after construction, whereas Tiles and Links may be
            // null if callers pass null.
            Cards = cards ?? new List<ProductControlCardTypes>();
            ConditionalTileSets = sets ?? new List<ProductControlTileSet>();
            ConditionalTileFunc = conditionalProductTiles; 
        }

        public IEnumerable<ProductControlTileConfiguration> Tiles { get; }

        public IEnumerable<ProductControlLinkTypes> Links { get; }

        public IEnumerable<ProductControlCardTypes> Cards { get; set; }

        public IEnumerable<ProductControlTileSet> ConditionalTileSets { get; set; }

        public Func<IProduct, Task<IEnumerable<ProductControlTileConfiguration>>> ConditionalTileFunc { get; set; }

        /// <summary>
        /// True if the speakerBar should be displayed as a surround settings in the control center
        /// </summary>
        public bool HasExternalSpeakerBar { get; set; }

        /// <summary>
        /// If there are no control page data prop design
        /// </summary>
        public bool HasNoControlPage { get; set; }
    }
}
