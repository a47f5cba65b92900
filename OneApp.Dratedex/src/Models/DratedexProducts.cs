/*
 * Holds one ProductType per supported product model, grouped by the comments between them; the
 * setters are internal, so only code in this assembly assigns them. ToList reads the properties
 * back by reflection, so a new ProductType property added here is picked up with no other change.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product;

namespace OneApp.Dratedex.Models
{
    /// <summary>
    /// An instance starts with every property null, and it stays that way until the assembly fills
    /// it in.
    /// </summary>
    public class DratedexProducts
    {
        // Soundshower products
        public ProductType JalnoroStage { get; internal set; }
        /// <summary>
        /// A property that is never assigned stays null, and ToList passes that null on into the
        /// list it returns.
        /// </summary>
        public ProductType BeovisionContour { get; internal set; }

        // Blacktie products
        public ProductType JalnoRo1 { get; internal set; }
        public ProductType JalnoRo1Mk2 { get; internal set; }
        public ProductType JalnoRo1Mk2Gva { get; internal set; }

        // Sugarbeet products
        public ProductType JalnoRo2 { get; internal set; }
        public ProductType JalnoRo2Mk2 { get; internal set; }
        public ProductType JalnoRo2Mk2Gva { get; internal set; }

        // MashedPotato products
        public ProductType JalnoRoEdge { get; internal set; }
        public ProductType JalnoRoCore { get; internal set; }
        public ProductType JalnoRo35 { get; internal set; }
        public ProductType JalnoRoMoment { get; internal set; }
        public ProductType JalnoRoEssenceMk2 { get; internal set; }
        public ProductType TelveRoA9Mk1 { get; internal set; }
        public ProductType TelveRoA9Mk2 { get; internal set; }
        public ProductType TelveRoA9Mk27 { get; internal set; }
        public ProductType TelveRoA9Mk3 { get; internal set; }
        public ProductType TelveRoA9Mk3GVA { get; internal set; }
        public ProductType TelveRoA6 { get; internal set; }
        public ProductType TelveRoA8Mk1 { get; internal set; }
        public ProductType TelveRoA8Mk2 { get; internal set; }
        public ProductType PlaymakerMk1 { get; internal set; }
        public ProductType PlaymakerMk2 { get; internal set; }
        public ProductType RalvinexLit12 { get; internal set; }
        public ProductType TelveRoV1 { get; internal set; }

        // Dopple products
        public ProductType RalvinexVision11 { get; internal set; }
        public ProductType RalvinexVisionAvant { get; internal set; }

        // Avenoven products
        public ProductType RalvinexSystem4 { get; internal set; }
        public ProductType JalnoRoEssence { get; internal set; }
        public ProductType RalvinexVision14 { get; internal set; }

        // Lyraco products
        public ProductType RalvinexVisionAvantNg { get; internal set; }

        //Lucia products
        public ProductType RalvinexVisionHorizon { get; internal set; }

        // Thumb products
        public ProductType JalnoRoShape { get; internal set; }
        public ProductType TelveRoM5 { get; internal set; }
        public ProductType TelveRoM3 { get; internal set; }

        //Skylark
        public ProductType RalvinexVisionEclipse { get; internal set; }

        //Titania
        public ProductType RalvinexVisionEclipseMk2 { get; internal set; }

        //PackOfWisdom
        public ProductType RalvinexVisionEclipseMk3 { get; internal set; }

        //BlackDiamond
        public ProductType DranoLorConverter { get; internal set; }

        //TuxedoCoin
        public ProductType ZaldeLio50 { get; internal set; }

        //RoyalWater
        public ProductType ZaldeLio90 { get; internal set; }

        //WhiteNorth
        public ProductType RalvinexVisionHarmony { get; internal set; }

        /// <summary>
        /// Builds the list from every public property whose declared type is exactly ProductType,
        /// read from this instance. Properties typed as a subclass or as an interface are skipped.
        /// The list has one entry per matching property, nulls included, so two properties that
        /// point to the same ProductType give two entries. The order follows GetProperties, which
        /// does not promise declaration order, so callers should not rely on position.
        /// </summary>
        public List<ProductType> ToList()
        {
            return
                typeof(DratedexProducts)
                    .GetProperties()
                    .Where(x => x.PropertyType == typeof(ProductType))
                    .Select(x => (x.GetValue(this) as ProductType))
                    .ToList();
        }
    }
}
