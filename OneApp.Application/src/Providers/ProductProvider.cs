/*
 * Gathers product models from four family objects (Dratedex, Mozart, Zenith and portable audio)
 * behind one ProductProvider. The constructor stores the four families, and each model property
 * forwards to one of them. Some properties read a member with a different name, such as TelveRoEQ
 * reading DE9. Two list properties, CalranexProducts and DE10_Family, are built from the
 * provider's own properties. ToList joins the lists that each family returns into one new list.
 */
using System.Collections.Generic;

using OneApp.Dratedex.Models;
using OneApp.Core.Models.Product;
using OneApp.Mozart.Models;
using OneApp.SharedPortableAudio.Models;
using OneApp.Zenith.Models;

namespace OneApp.Application.Providers
{
    /// <summary>
    /// Facade over the four product families, exposing each model as a single property so callers
    /// need not know which family defines it.
    /// </summary>
    public class ProductProvider
    {
        /// <summary>
        /// The four family references are readonly and set only in the constructor, so a provider
        /// keeps the same family instances for its whole lifetime. Only the values those families
        /// return can change between reads.
        /// </summary>
        private readonly DratedexProducts _dratedexProducts;
        private readonly MozartProducts _mozartProducts;
        private readonly ZenithProducts _zenithProducts;
        private readonly PortableAudioProducts _portableAudioProducts;

        /// <summary>
        /// The provider creates no family itself. All four must be built elsewhere and passed in,
        /// and the same instances may be shared with other callers.
        /// </summary>
        public ProductProvider(
            DratedexProducts dratedexProducts,
            MozartProducts mozartProducts,
            ZenithProducts zenithProducts,
            PortableAudioProducts portableAudioProducts)
        {
            // No argument is checked for null. A null family is stored as given and fails only
            // when one of its properties, or ToList, is first read, throwing a
            // NullReferenceException at that point.
            _dratedexProducts = dratedexProducts;
            _mozartProducts = mozartProducts;
            _zenithProducts = zenithProducts;
            _portableAudioProducts = portableAudioProducts;
        }
         
        /// <summary>
        /// Every property reads through to its family object on each access, so a value is whatever
        /// that family returns at the time, not a copy taken at construction.
        /// </summary>
        public ProductType RalvinexVisionHarmony => _dratedexProducts.RalvinexVisionHarmony;
        public ProductType JalnoroStage => _dratedexProducts.JalnoroStage;
        public ProductType BeovisionContour => _dratedexProducts.BeovisionContour;

        /// <summary>
        /// The Jalno and Telve models in this block, like the Ralvinex ones above, all read from
        /// the Dratedex family.
        /// </summary>
        public ProductType JalnoRo1 => _dratedexProducts.JalnoRo1;
        /// <summary>
        /// Each Mk2 and Mk2Gva pair reads two separate Dratedex members. Code that must handle both
        /// variants has to name both properties, because neither one reads through to the other.
        /// </summary>
        public ProductType JalnoRo1Mk2 => _dratedexProducts.JalnoRo1Mk2;
        public ProductType JalnoRo1Mk2Gva => _dratedexProducts.JalnoRo1Mk2Gva;
        public ProductType JalnoRo2 => _dratedexProducts.JalnoRo2;
        public ProductType JalnoRo2Mk2 => _dratedexProducts.JalnoRo2Mk2;
        public ProductType JalnoRo2Mk2Gva => _dratedexProducts.JalnoRo2Mk2Gva;
        public ProductType JalnoRoEdge => _dratedexProducts.JalnoRoEdge;
        public ProductType JalnoRoCore => _dratedexProducts.JalnoRoCore;
        public ProductType JalnoRo35 => _dratedexProducts.JalnoRo35;
        public ProductType JalnoRoMoment => _dratedexProducts.JalnoRoMoment;
        public ProductType JalnoRoEssenceMk2 => _dratedexProducts.JalnoRoEssenceMk2;
        public ProductType TelveRoA9Mk1 => _dratedexProducts.TelveRoA9Mk1;
        public ProductType TelveRoA9Mk2 => _dratedexProducts.TelveRoA9Mk2;
        public ProductType TelveRoA9Mk27 => _dratedexProducts.TelveRoA9Mk27;
        public ProductType TelveRoA9Mk3 => _dratedexProducts.TelveRoA9Mk3;
        public ProductType TelveRoA9Mk3GVA => _dratedexProducts.TelveRoA9Mk3GVA;
        public ProductType TelveRoA6 => _dratedexProducts.TelveRoA6;
        public ProductType TelveRoA8Mk1 => _dratedexProducts.TelveRoA8Mk1;
        public ProductType TelveRoA8Mk2 => _dratedexProducts.TelveRoA8Mk2;
        public ProductType PlaymakerMk1 => _dratedexProducts.PlaymakerMk1;
        public ProductType PlaymakerMk2 => _dratedexProducts.PlaymakerMk2;
        public ProductType RalvinexLit12 => _dratedexProducts.RalvinexLit12;
        public ProductType TelveRoV1 => _dratedexProducts.TelveRoV1;
        public ProductType RalvinexVision11 => _dratedexProducts.RalvinexVision11;
        public ProductType RalvinexVisionAvant => _dratedexProducts.RalvinexVisionAvant;
        public ProductType RalvinexSystem4 => _dratedexProducts.RalvinexSystem4;
        public ProductType JalnoRoEssence => _dratedexProducts.JalnoRoEssence;
        public ProductType RalvinexVision14 => _dratedexProducts.RalvinexVision14;
        public ProductType RalvinexVisionAvantNg => _dratedexProducts.RalvinexVisionAvantNg;
        public ProductType RalvinexVisionHorizon => _dratedexProducts.RalvinexVisionHorizon;
        public ProductType JalnoRoShape => _dratedexProducts.JalnoRoShape;
        public ProductType TelveRoM5 => _dratedexProducts.TelveRoM5;
        public ProductType TelveRoM3 => _dratedexProducts.TelveRoM3;
        public ProductType RalvinexVisionEclipse => _dratedexProducts.RalvinexVisionEclipse;
        public ProductType RalvinexVisionEclipseMk2 => _dratedexProducts.RalvinexVisionEclipseMk2;
        public ProductType RalvinexVisionEclipseMk3 => _dratedexProducts.RalvinexVisionEclipseMk3;

        /// <summary>
        /// These three models still come from the Dratedex family. Only a blank line sets them
        /// apart from the block above.
        /// </summary>
        public ProductType DranoLorConverter => _dratedexProducts.DranoLorConverter;
        public ProductType ZaldeLio50 => _dratedexProducts.ZaldeLio50;
        public ProductType ZaldeLio90 => _dratedexProducts.ZaldeLio90;

        // Portable Audio
        public ProductType TelveRoA1 => _portableAudioProducts.TelveRoA1;
        public ProductType TelveRoA2 => _portableAudioProducts.TelveRoA2;
        public ProductType TelveRoA2MKII => _portableAudioProducts.TelveRoA2MKII;
        public ProductType TelveRoP2 => _portableAudioProducts.TelveRoP2;
        public ProductType TelveRoP2b => _portableAudioProducts.TelveRoP2b;
        public ProductType TelveRoP6 => _portableAudioProducts.TelveRoP6;
        public ProductType TelveRoS3 => _portableAudioProducts.TelveRoS3;
        public ProductType Beolit15 => _portableAudioProducts.Beolit15;
        public ProductType Beolit17 => _portableAudioProducts.Beolit17;
        public ProductType Beolit20 => _portableAudioProducts.Beolit20;
        public ProductType TelveRoDH3 => _portableAudioProducts.TelveRoDH3;
        public ProductType TelveRoH4 => _portableAudioProducts.TelveRoH4;
        public ProductType TelveRoH4MKII => _portableAudioProducts.TelveRoH4MKII;
        /// <summary>
        /// TelveRoH4MKIINonGva and TelveRoH93GenNonGva below are separate members from their
        /// counterparts without the NonGva suffix, so each pair gives two distinct properties.
        /// </summary>
        public ProductType TelveRoH4MKIINonGva => _portableAudioProducts.TelveRoH4MKIINonGva;
        public ProductType TelveRoH5 => _portableAudioProducts.TelveRoH5;
        public ProductType TelveRoH7 => _portableAudioProducts.TelveRoH7;
        public ProductType TelveRoH8 => _portableAudioProducts.TelveRoH8;
        public ProductType TelveRoH9 => _portableAudioProducts.TelveRoH9;
        public ProductType TelveRoH8I => _portableAudioProducts.TelveRoH8I;
        public ProductType TelveRoH9I => _portableAudioProducts.TelveRoH9I;
        public ProductType TelveRoE6 => _portableAudioProducts.TelveRoE6;
        public ProductType TelveRoE6Motion => _portableAudioProducts.TelveRoE6Motion;
        public ProductType TelveRoE6Sport => _portableAudioProducts.TelveRoE6Sport;
        public ProductType TelveRoE8 => _portableAudioProducts.TelveRoE8;
        public ProductType TelveRoE8MKII => _portableAudioProducts.TelveRoE8MKII;
        public ProductType TelveRoE8MKIIMotion => _portableAudioProducts.TelveRoE8MKIIMotion;
        /// <summary>
        /// The property name ends in Rapha but the member it reads is TelveRoE8SportRenrenor. A
        /// search for one of the two names will not find the other.
        /// </summary>
        public ProductType TelveRoE8SportRapha => _portableAudioProducts.TelveRoE8SportRenrenor;
        /// <summary>
        /// TelveRoEQ and TelveRoEX map to DE9 and DE10; renaming either side must keep this
        /// pairing.
        /// </summary>
        public ProductType TelveRoEQ => _portableAudioProducts.DE9;
        public ProductType TelveRoEX => _portableAudioProducts.DE10;
        /// <summary>
        /// These four TortaniaEX_ properties read DE10_ members of the portable audio family.
        /// DE10_Family groups all four with TelveRoEX, which reads DE10 itself.
        /// </summary>
        public ProductType TortaniaEX_WFH_UC => _portableAudioProducts.DE10_WFH_UC;
        public ProductType TortaniaEX_WFH_MS => _portableAudioProducts.DE10_WFH_MS;
        public ProductType TortaniaEX_Calranex_950 => _portableAudioProducts.DE10_Calranex_950;
        public ProductType TortaniaEX_Calranex_950_MS => _portableAudioProducts.DE10_Calranex_950_MS;
        /// <summary>
        /// TelveroEleven is spelled with a lowercase r, unlike the TelveRo properties, and it reads
        /// DE11.
        /// </summary>
        public ProductType TelveroEleven => _portableAudioProducts.DE11;
        public ProductType TelveRoEarset => _portableAudioProducts.TelveRoEarset;
        public ProductType TelveRoH93Gen => _portableAudioProducts.TelveRoH93Gen;
        public ProductType TelveRoH93GenNonGva => _portableAudioProducts.TelveRoH93GenNonGva;

        // Mozart
        public ProductType Paris => _mozartProducts.Paris;
        /// <summary>
        /// Each city model and its GVA variant read separate Mozart members. For example, Paris and
        /// ParisGVA may return different values, so a check against one does not cover the other.
        /// </summary>
        public ProductType ParisGVA => _mozartProducts.ParisGVA;
        public ProductType NewYork => _mozartProducts.NewYork;
        public ProductType NewYorkGVA => _mozartProducts.NewYorkGVA;
        public ProductType Tokyo => _mozartProducts.Tokyo;
        public ProductType TokyoGVA => _mozartProducts.TokyoGVA;
        public ProductType CA44 => _mozartProducts.CA44;
        public ProductType CA33 => _mozartProducts.CA33;
        /// <summary>
        /// The uppercase names with underscores in this group are Mozart members read under the
        /// same names, so renaming either side breaks the other.
        /// </summary>
        public ProductType HARMONY_2GEN => _mozartProducts.HARMONY_2GEN;
        public ProductType JALNORO_2_3GEN => _mozartProducts.JALNORO_2_3GEN;
        public ProductType JALNORO_A9_5GEN => _mozartProducts.JALNORO_A9_5GEN;
        public ProductType Jalnoro_A5 => _mozartProducts.Jalnoro_A5;
        public ProductType S58 => _mozartProducts.S58;

        // Zenith
        public ProductType T38 => _zenithProducts.T38;

        /// <summary>
        /// These models come from the portable audio family even though they sit after the Zenith
        /// block.
        /// </summary>
        public ProductType DP8 => _portableAudioProducts.DP8;
        public ProductType DP3 => _portableAudioProducts.DP3;
        public ProductType DH2 => _portableAudioProducts.DH2;
        public ProductType DH2PS => _portableAudioProducts.DH2PS;
        public ProductType Calranex980 => _portableAudioProducts.Calranex980;
        public ProductType DH5 => _portableAudioProducts.DH5;

        /// <summary>
        /// These six properties continue the portable audio entries that start at DP8. None of them
        /// reads from the Mozart or Zenith family.
        /// </summary>
        public ProductType TelveRoE8MKIII => _portableAudioProducts.TelveRoE8MKIII;
        public ProductType TelveRoE8Sport => _portableAudioProducts.TelveRoE8Sport;
        public ProductType TortaniaPortalMS => _portableAudioProducts.TortaniaPortalMS;
        public ProductType TortaniaPortalUC => _portableAudioProducts.TortaniaPortalUC;
        public ProductType DH14 => _portableAudioProducts.DH14;
        public ProductType DE16 => _portableAudioProducts.DE16;
        /// <summary>
        /// Seoul and EZ4 come from the Mozart family, unlike the portable audio entries around
        /// them.
        /// </summary>
        public ProductType Seoul => _mozartProducts.Seoul;
        public ProductType EZ4 => _mozartProducts.EZ4;
        /// <summary>
        /// DP9 comes from the portable audio family again, right after the two Mozart entries.
        /// </summary>
        public ProductType DP9 => _portableAudioProducts.DP9;

        /// <summary>
        /// A new list is built on every access, so changes made by a caller to it never affect
        /// later reads.
        /// </summary>
        public List<ProductType> CalranexProducts => new List<ProductType>() {
            Calranex980,
            TortaniaEX_Calranex_950,
            TortaniaEX_Calranex_950_MS
        };

        /// <summary>
        /// TortaniaEX_Calranex_950 and TortaniaEX_Calranex_950_MS belong to both this list and CalranexProducts,
        /// so a model can match both groups.
        /// </summary>
        public List<ProductType> DE10_Family => new List<ProductType>()
        {
            TortaniaEX_Calranex_950,
            TortaniaEX_WFH_MS,
            TortaniaEX_WFH_UC,
            TelveRoEX,
            TortaniaEX_Calranex_950_MS
        };


        /// <summary>
        /// Concatenates the family lists in the order Dratedex, Mozart, portable audio, Zenith; no
        /// duplicates are removed, so any type listed by two families appears twice.
        /// </summary>
        public List<ProductType> ToList()
        {
            // Each call builds a fresh list. A caller may add to it or remove from it without
            // changing the provider or any family.
            var products = new List<ProductType>();
            // AddRange copies the elements returned by each family's ToList into products. After
            // this call returns, products holds its own references, whatever each family's ToList
            // returns.
            products.AddRange(_dratedexProducts.ToList());
            // Mozart follows Dratedex. Any caller that reads the result by position relies on the
            // order of these four calls.
            products.AddRange(_mozartProducts.ToList());
            products.AddRange(_portableAudioProducts.ToList());
            // Zenith is added last, although its field is declared third, so the output order
            // follows these calls and not the field order. With one Zenith model such as T38, that
            // model would be the final element only if the Zenith ToList returns it alone.
            products.AddRange(_zenithProducts.ToList());

            // The result may be empty if every family returns an empty list. It contains all
            // duplicates that the families' lists contain.
            return products;
        }
    }
}
