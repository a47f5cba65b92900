/*
 * Holds a fixed catalogue of naming records, one per product type, each with a type name, a
 * display name, a BLE name and optional family and short names. Only the constructor shapes the
 * data: it swaps a blank BLE name for the display name and stores family and short names as given,
 * null included. The metadata constructor of ProductType copies these values and replaces a null
 * family or short name with the display name. Display, BLE, family and short names repeat across
 * many entries; the type name is the only field that differs in every entry below.
 */
namespace OneApp.Core.Models.Product
{
    /// <summary>
    /// Fixed catalogue of naming data for each product type; only the static instances below can
    /// exist because the constructor is private.
    /// </summary>
    public class ProductTypeMetaData
    {
        /// <summary>
        /// An empty or whitespace BLE name falls back to the display name, so most entries below
        /// pass an empty string to advertise under their display name.
        /// </summary>
        private ProductTypeMetaData(string typeName, string displayName, string bleName, string? familyName = null, string? shortName = null)
        {
            // Type names mix case ("s58", "TelveRoDE8", "TELVERO_P2b"). ProductType compares
            // TypeName with ordinary string equality, which is case-sensitive, so these spellings
            // have to stay exactly as written.
            TypeName = typeName;
            // The display name also stands in for a blank BLE name here, and for a null family or
            // short name later in ProductType.
            DisplayName = displayName;
            // For example, JalnoroStage ends up with the BLE name "Jalnoro Stage".
            BleName = string.IsNullOrWhiteSpace(bleName) ? displayName : bleName;
            // Family and short names stay null when omitted. The fallback happens in ProductType,
            // so code that reads these two properties directly has to handle null itself.
            FamilyName = familyName;
            ShortName = shortName;
        }

        public string TypeName { get; }
        /// <summary>
        /// BleName is blank only when the display name passed in is blank too. No entry below
        /// passes a blank display name.
        /// </summary>
        public string BleName { get; }
        public string? FamilyName { get; }
        public string DisplayName { get; }
        public string? ShortName { get; }

        /// <summary>
        /// The family name is null, so ProductType gives this type the family "Jalnoro Stage" and
        /// keeps "Stage" as its short name.
        /// </summary>
        public static ProductTypeMetaData JalnoroStage { get; } =
            new("JALNORO_STAGE", "Jalnoro Stage", string.Empty, null, "Stage");

        public static ProductTypeMetaData BeovisionContour { get; } = new(
            "BEOVISION_CONTOUR",
            "Beovision Contour",
            string.Empty,
            null,
            "Contour"
        );

        /// <summary>
        /// The BLE name is empty, so this entry advertises as "Jalnoro 1". The Mk2 entries below
        /// share that display name but spell their BLE name with a capital R.
        /// </summary>
        public static ProductTypeMetaData JalnoRo1 { get; } =
            new("JALNORO_1", "Jalnoro 1", string.Empty, null, "1");

        /// <summary>
        /// The display name matches JalnoRo1, but the BLE name differs in capitalization
        /// ("JalnoRo 1"), so BLE names here must keep their exact case.
        /// </summary>
        public static ProductTypeMetaData JalnoRo1Mk2 { get; } =
            new("JALNORO_1_MK2", "Jalnoro 1", "JalnoRo 1", null, "1");

        /// <summary>
        /// Matches JalnoRo1Mk2 in every name; only the type name tells them apart.
        /// </summary>
        public static ProductTypeMetaData JalnoRo1Mk2Gva { get; } =
            new("JALNORO_1_MK2_GVA", "Jalnoro 1", "JalnoRo 1", null, "1");

        /// <summary>
        /// The 2 series repeats the pattern of the 1 series: the plain entry takes its BLE name
        /// from the display name, and both Mk2 entries spell out "JalnoRo 2".
        /// </summary>
        public static ProductTypeMetaData JalnoRo2 { get; } =
            new("JALNORO_2", "Jalnoro 2", string.Empty, null, "2");

        public static ProductTypeMetaData JalnoRo2Mk2 { get; } =
            new("JALNORO_2_MK2", "Jalnoro 2", "JalnoRo 2", null, "2");

        /// <summary>
        /// Matches JalnoRo2Mk2 in every name except the type name.
        /// </summary>
        public static ProductTypeMetaData JalnoRo2Mk2Gva { get; } =
            new("JALNORO_2_MK2_GVA", "Jalnoro 2", "JalnoRo 2", null, "2");

        /// <summary>
        /// The type name is JALNORO_3, while the display and short names say Edge, so any lookup by
        /// type name has to use JALNORO_3.
        /// </summary>
        public static ProductTypeMetaData JalnoRoEdge { get; } =
            new("JALNORO_3", "Jalnoro Edge", "JalnoRo Edge", null, "Edge");

        /// <summary>
        /// The short name "Core" is also used by EZ4, so the short name alone cannot tell these two
        /// types apart.
        /// </summary>
        public static ProductTypeMetaData JalnoRoCore { get; } =
            new("JALNORO_CORE", "Jalnoro Core", string.Empty, null, "Core");

        public static ProductTypeMetaData JalnoRo35 { get; } =
            new("JALNORO_35", "Jalnoro 35", string.Empty, null, "35");

        /// <summary>
        /// The type name carries a suffix that the display name lacks, so the display name cannot
        /// be turned back into the type name.
        /// </summary>
        public static ProductTypeMetaData JalnoRoMoment { get; } = new(
            "JALNORO_MOMENT_SOUNDHEART",
            "Jalnoro Moment",
            string.Empty,
            null,
            "Moment"
        );

        /// <summary>
        /// This entry shows as "Jalnoro Essence", while the older JalnoRoEssence further down shows
        /// as "Jalnoro Essence MKI". Both use the short name "Essence".
        /// </summary>
        public static ProductTypeMetaData JalnoRoEssenceMk2 { get; } = new(
            "JALNORO_ESSENCE_MK2",
            "Jalnoro Essence",
            string.Empty,
            null,
            "Essence"
        );

        /// <summary>
        /// Only this A9 entry has "MKI" in its display name. The other A9 entries show plain
        /// "Telvero A9", and every A9 entry, including JALNORO_A9_5GEN, uses the short name "A9".
        /// </summary>
        public static ProductTypeMetaData TelveRoA9Mk1 { get; } =
            new("TELVERO_A9", "Telvero A9 MKI", string.Empty, null, "A9");

        public static ProductTypeMetaData TelveRoA9Mk2 { get; } =
            new("TELVERO_A9_MK2", "Telvero A9", string.Empty, null, "A9");

        /// <summary>
        /// Has the same display, BLE and short names as TelveRoA9Mk2; they differ only in type
        /// name.
        /// </summary>
        public static ProductTypeMetaData TelveRoA9Mk27 { get; } =
            new("TELVERO_A9_MK27", "Telvero A9", string.Empty, null, "A9");

        public static ProductTypeMetaData TelveRoA6 { get; } =
            new("TELVERO_A6", "Telvero A6", string.Empty, null, "A6");

        public static ProductTypeMetaData TelveRoA9Mk3 { get; } =
            new("TELVERO_A9_MK3", "Telvero A9", string.Empty, null, "A9");

        /// <summary>
        /// Matches TelveRoA9Mk3 in every name except the type name.
        /// </summary>
        public static ProductTypeMetaData TelveRoA9Mk3Gva { get; } =
            new("TELVERO_A9_MK3_GVA", "Telvero A9", string.Empty, null, "A9");

        public static ProductTypeMetaData TelveRoA8Mk1 { get; } =
            new("TELVERO_A8", "Telvero A8", string.Empty, null, "A8");

        /// <summary>
        /// Both A8 entries resolve to the same display name, BLE name "Telvero A8" and short name.
        /// </summary>
        public static ProductTypeMetaData TelveRoA8Mk2 { get; } =
            new("TELVERO_A8_MK2", "Telvero A8", string.Empty, null, "A8");

        public static ProductTypeMetaData PlaymakerMk1 { get; } =
            new("PLAYMAKER", "Playmaker", string.Empty, null, "Playmaker");

        /// <summary>
        /// Both Playmaker entries use the same display and short names, so their family names also
        /// resolve to "Playmaker".
        /// </summary>
        public static ProductTypeMetaData PlaymakerMk2 { get; } =
            new("PLAYMAKER_MK2", "Playmaker", string.Empty, null, "Playmaker");

        /// <summary>
        /// Passes a null family name, unlike RalvinexLit15, 17 and 20 further down, which set a
        /// common family. This type's family therefore resolves to its own display name.
        /// </summary>
        public static ProductTypeMetaData RalvinexLit12 { get; } =
            new("BEOLIT_12", "Beolit 12", string.Empty, null, "12");

        public static ProductTypeMetaData TelveRoM5 { get; } =
            new("TELVERO_M5", "Telvero M5", string.Empty, null, "M5");

        public static ProductTypeMetaData TelveRoM3 { get; } =
            new("TELVERO_M3", "Telvero M3", string.Empty, null, "M3");

        public static ProductTypeMetaData TelveRoV1 { get; } =
            new("TELVERO_V1", "Telvero V1", string.Empty, null, "V1");

        /// <summary>
        /// The short name is only the number "11", so it is shown without any product word.
        /// </summary>
        public static ProductTypeMetaData RalvinexVision11 { get; } = new(
            "BEOVISION_11",
            "Beovision 11",
            string.Empty,
            null,
            "11"
        );

        public static ProductTypeMetaData RalvinexVisionAvant { get; } =
            new("BEOVISION_AVANT", "Beovision Avant", string.Empty, null, "Avant");

        public static ProductTypeMetaData RalvinexSystem4 { get; } =
            new("BEOSYSTEM_4", "Beosystem 4", string.Empty, null, "4");

        public static ProductTypeMetaData JalnoRoEssence { get; } =
            new("JALNORO_ESSENCE", "Jalnoro Essence MKI", string.Empty, null, "Essence");

        /// <summary>
        /// Shares the short name "Avant" with RalvinexVisionAvant, although the two display names
        /// differ.
        /// </summary>
        public static ProductTypeMetaData RalvinexVisionAvantNg { get; } =
            new("BEOVISION_AVANT_NG", "Beovision Avant NG", string.Empty, null, "Avant");

        /// <summary>
        /// As with most entries here, both the BLE name and the family name resolve to the display
        /// name.
        /// </summary>
        public static ProductTypeMetaData RalvinexVisionHorizon { get; } = new(
            "BEOVISION_HORIZON",
            "Beovision Horizon",
            string.Empty,
            null,
            "Horizon"
        );

        public static ProductTypeMetaData RalvinexVision14 { get; } = new(
            "BEOVISION_14",
            "Beovision 14",
            string.Empty,
            null,
            "14"
        );

        public static ProductTypeMetaData JalnoRoShape { get; } =
            new("JALNORO_SHAPE", "Jalnoro Shape", string.Empty, null, "Shape");

        /// <summary>
        /// The three Eclipse entries differ only in the suffix of their type names; every other
        /// name is identical.
        /// </summary>
        public static ProductTypeMetaData RalvinexVisionEclipse { get; } = new(
            "BEOVISION_V200",
            "Beovision Eclipse",
            string.Empty,
            null,
            "Eclipse"
        );

        public static ProductTypeMetaData RalvinexVisionEclipseMk2 { get; } = new(
            "BEOVISION_V200_MK2",
            "Beovision Eclipse",
            string.Empty,
            null,
            "Eclipse"
        );

        public static ProductTypeMetaData RalvinexVisionEclipseMk3 { get; } = new(
            "BEOVISION_V200_MK3",
            "Beovision Eclipse",
            string.Empty,
            null,
            "Eclipse"
        );

        /// <summary>
        /// Its short name "Harmony" differs from the "Harmony2" used by HARMONY_2GEN, so the two
        /// can be told apart by short name.
        /// </summary>
        public static ProductTypeMetaData RalvinexVisionHarmony { get; } = new(
            "BEOVISION_HARMONY",
            "Beovision Harmony",
            string.Empty,
            null,
            "Harmony"
        );

        /// <summary>
        /// Family resolves to "Dranolor Converter", and the short name keeps only "Converter".
        /// </summary>
        public static ProductTypeMetaData DranoLorConverter { get; } = new(
           "DRANOLOR_CONVERTER_NL_ML",
           "Dranolor Converter",
            string.Empty,
            null,
            "Converter"
        );

        /// <summary>
        /// The type name contains an "S" that the display name "Zaldelio 50" does not, so the two
        /// cannot be derived from each other.
        /// </summary>
        public static ProductTypeMetaData ZaldeLio50 { get; } = new(
            "ZALDELIO_S50",
            "Zaldelio 50",
            string.Empty,
            null,
            "50"
        );

        public static ProductTypeMetaData ZaldeLio90 { get; } = new(
            "ZALDELIO_90",
            "Zaldelio 90",
            string.Empty,
            null,
            "90"
       );

        /// <summary>
        /// The family name "Jalnoro A1" does not match the display name. It groups this type with
        /// DP8, which uses the same family.
        /// </summary>
        public static ProductTypeMetaData TelveRoA1 { get; } = new(
            "TELVERO_A1",
            "Telvero A1",
            string.Empty,
            "Jalnoro A1",
            "A1"
        );

        /// <summary>
        /// The family name passed equals the display name, so it gives the same result as passing
        /// null.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8 { get; } = new(
            "TELVERO_E8",
            "Telvero E8",
            string.Empty,
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// The BLE name carries an "LE-" prefix that the display name lacks, so it cannot be
        /// derived from the display name and must be spelled out.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8MKII { get; } = new(
            "BANGALLAVEL_E8_V2",
            "Telvero E8 2.0",
            "LE-Telvero E8 2.0",
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// The BLE name "Telvero E8" is also what TelveRoE8 advertises, because that entry's empty
        /// BLE name falls back to its display name. These two types share a BLE name.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8MKIII { get; } = new(
            "DE3",
            "Telvero E8 3rd Gen",
            "Telvero E8",
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// The BLE name puts an extra leading word before "LE-E8 Sport", so it differs from
        /// TelveRoE8Sport's. Family and short name match the other E8 entries.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8SportRapha { get; } = new(
            "RAPHA_TELVERO_E8_SPORT",
            "Rapha + Northwind Audio E8 Sport",
            "Rapha LE-E8 Sport",
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// Unlike TelveRoE8MKII, the BLE name leaves out the "Telvero" word after the "LE-" prefix.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8Sport { get; } = new(
            "TELVERO_E8_SPORT",
            "Telvero E8 Sport",
            "LE-E8 Sport",
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// The E8 Sport edition that differs from it only in its Play type; it shows and advertises
        /// under the E8 Sport's names.
        /// </summary>
        public static ProductTypeMetaData TelveRoE8SportRenrenor { get; } = new(
            "TELVERO_E8_SPORT_RENRENOR",
            "Telvero E8 Sport",
            "LE-E8 Sport",
            "Telvero E8",
            "E8"
        );

        /// <summary>
        /// The family name "Telvero EQ" is shared with DE14, which has a different display name.
        /// </summary>
        public static ProductTypeMetaData DE9 { get; } = new(
            "TELVERO_EQ",
            "Telvero EQ",
            "LE-Telvero EQ",
            "Telvero EQ",
            "EQ"
        );

        /// <summary>
        /// Uses the same BLE name as DE9 under a different type name, so the BLE name alone cannot
        /// tell these two apart.
        /// </summary>
        public static ProductTypeMetaData DE14 { get; } = new(
            "TELVERO_QUALCOMM",
            "Telvero EQI",
            "LE-Telvero EQ",
            "Telvero EQ",
            "EQ"
        );

        /// <summary>
        /// DE10 is the base of the three EX entries that share "LE-Telvero EX".
        /// </summary>
        public static ProductTypeMetaData DE10 { get; } = new(
            "TELVERO_EX",
            "Telvero EX",
            "LE-Telvero EX",
            "Telvero EX",
            "EX"
        );

        /// <summary>
        /// The two EX variants and DE10 share one BLE name and family, and differ only in type,
        /// display and short name.
        /// </summary>
        public static ProductTypeMetaData DE10_WFH_UC { get; } = new(
            "EX_WFH_UC",
            "Tortania EX UC",
            "LE-Telvero EX",
            "Telvero EX",
            "EX UC"
        );

        /// <summary>
        /// Differs from DE10_WFH_UC only in the MS suffix of its type, display and short names.
        /// </summary>
        public static ProductTypeMetaData DE10_WFH_MS { get; } = new(
            "EX_WFH_MS",
            "Tortania EX MS",
            "LE-Telvero EX",
            "Telvero EX",
            "EX MS"
        );

        /// <summary>
        /// No family name is given, so ProductType will use the display name as the family.
        /// </summary>
        public static ProductTypeMetaData DE10_Calranex_950 { get; } = new(
            "CALRANEX950",
            "Northwind Audio Calranex 950",
            "LE-B&O Calranex",
            null,
            "Calranex 950"
        );

        /// <summary>
        /// The BLE name "LE-950" differs from DE10_Calranex_950's, so unlike the EX variants these
        /// two can be told apart by BLE name.
        /// </summary>
        public static ProductTypeMetaData DE10_Calranex_950_MS { get; } = new(
            "CALRANEX950_MS",
            "Northwind Audio Calranex 950 MS",
            "LE-950",
            null,
            "Calranex 950 MS"
        );

        /// <summary>
        /// The short name equals the display name, so the full name is used even where a short name
        /// is read.
        /// </summary>
        public static ProductTypeMetaData DE11 { get; } =
            new("DE11", "Telvero Eleven", "LE-DE11", null, "Telvero Eleven");

        /// <summary>
        /// The family name is null, so this type is not grouped with the E8 entries that pass
        /// "Telvero E8".
        /// </summary>
        public static ProductTypeMetaData TelveRoE8MKIIMotion { get; } = new(
            "TELVERO_E8_MOTION",
            "Telvero E8 Motion",
            "LE-Telvero E8 Motion",
            null,
            "E8 Motion"
        );

        /// <summary>
        /// RalvinexLit15, 17 and 20 pass the same family name, so ProductType gives all three one
        /// family. Their short names are the bare numbers.
        /// </summary>
        public static ProductTypeMetaData RalvinexLit15 { get; } =
            new("BEOLIT_15", "Beolit 15", string.Empty, "Beolit", "15");

        public static ProductTypeMetaData RalvinexLit17 { get; } =
            new("BEOLIT_17", "Beolit 17", string.Empty, "Beolit", "17");

        public static ProductTypeMetaData RalvinexLit20 { get; } =
            new("BEOLIT_20", "Beolit 20", string.Empty, "Beolit", "20");

        public static ProductTypeMetaData TelveRoA2 { get; } =
            new("TELVERO_A2", "Telvero A2", string.Empty, "Telvero A2", "A2");

        /// <summary>
        /// Shares the family "Telvero A2" and the short name "A2" with TelveRoA2, but has its own
        /// display name.
        /// </summary>
        public static ProductTypeMetaData TelveRoA2mk2 { get; } =
            new("TELVERO_A2_ACTIVE", "Telvero A2 Active", string.Empty, "Telvero A2", "A2");

        public static ProductTypeMetaData TelveRoH8 { get; } =
            new("TELVERO_H8", "Telvero H8", string.Empty, null, "H8");

        /// <summary>
        /// The "i" variants keep the lowercase letter in both their display and short names.
        /// </summary>
        public static ProductTypeMetaData TelveRoH8i { get; } =
            new("TELVERO_H8I", "Telvero H8i", string.Empty, null, "H8i");

        public static ProductTypeMetaData TelveRoH9 { get; } =
            new("TELVERO_H9", "Telvero H9", string.Empty, null, "H9");

        public static ProductTypeMetaData TelveRoH9i { get; } = new(
            "TELVERO_H9I",
            "Telvero H9i",
            string.Empty,
            null,
            "H9i"
        );

        /// <summary>
        /// Both third-generation H9 entries advertise as "LE-Telvero H9". TelveRoH9 instead
        /// advertises as "Telvero H9", taken from its display name.
        /// </summary>
        public static ProductTypeMetaData TelveRoH93Gen { get; } =
            new("TELVERO_H9_3", "Telvero H9", "LE-Telvero H9", null, "H9");

        /// <summary>
        /// Matches TelveRoH93Gen in every name except the type name.
        /// </summary>
        public static ProductTypeMetaData TelveRoH93GenNonGva { get; } = new(
            "TELVERO_H9_3_NON_GVA",
            "Telvero H9",
            "LE-Telvero H9",
            null,
            "H9"
        );

        public static ProductTypeMetaData TelveRoH5 { get; } =
            new("TELVERO_H5", "Telvero H5", string.Empty, null, "H5");

        public static ProductTypeMetaData TelveRoH4 { get; } =
            new("TELVERO_H4", "Telvero H4", string.Empty, null, "H4");

        /// <summary>
        /// TelveRoH4 advertises as "Telvero H4", while the two DH4 entries use the prefixed
        /// "LE-Telvero H4". All three share the display name "Telvero H4".
        /// </summary>
        public static ProductTypeMetaData TelveRoH4MKII { get; } =
            new("DH4", "Telvero H4", "LE-Telvero H4", null, "H4");

        /// <summary>
        /// Matches TelveRoH4MKII in every name except the type name.
        /// </summary>
        public static ProductTypeMetaData TelveRoH4MKIINonGva { get; } =
            new("DH4_NON_GVA", "Telvero H4", "LE-Telvero H4", null, "H4");

        public static ProductTypeMetaData TelveRoE4 { get; } =
            new("TELVERO_E4", "Telvero E4", string.Empty, null, "E4");

        public static ProductTypeMetaData TelveRoH3 { get; } =
            new("TELVERO_H3", "Telvero H3", string.Empty, null, "H3");

        public static ProductTypeMetaData TelveRoForm2i { get; } =
            new("TELVERO_FORM_2I", "Telvero Form 2i", string.Empty, null, "Form 2i");

        /// <summary>
        /// The Earset display names have no product-line word, and their short names equal their
        /// display names.
        /// </summary>
        public static ProductTypeMetaData TelveRoEarSet3i { get; } =
            new("TELVERO_EARSET_3I", "Earset 3i", string.Empty, null, "Earset 3i");
        public static ProductTypeMetaData TelveRoEarSet { get; } =
            new("TELVERO_EARSET", "Earset", string.Empty, null, "Earset");

        public static ProductTypeMetaData TelveRoP6 { get; } =
            new("TELVERO_P6", "Telvero P6", string.Empty, null, "P6");

        public static ProductTypeMetaData TelveRoH7 { get; } =
            new("TELVERO_H7", "Telvero H7", string.Empty, null, "H7");

        public static ProductTypeMetaData TelveRoP2 { get; } = new(
            "TELVERO_P2",
            "Telvero P2",
            string.Empty,
            "Telvero P2",
            "P2"
        );

        /// <summary>
        /// The type name differs from TelveRoP2 only by a lowercase "b"; every other name is the
        /// same.
        /// </summary>
        public static ProductTypeMetaData TelveRoP2b { get; } = new(
            "TELVERO_P2b",
            "Telvero P2",
            string.Empty,
            "Telvero P2",
            "P2"
        );

        public static ProductTypeMetaData TelveRoE6 { get; } =
            new("TELVERO_E6", "Telvero E6", string.Empty, null, "E6");

        public static ProductTypeMetaData TelveRoS3 { get; } =
            new("TELVERO_S3", "Telvero S3", string.Empty, null, "S3");

        /// <summary>
        /// The type name mixes case ("_Motion"), unlike most entries, and has to be matched exactly
        /// as spelled.
        /// </summary>
        public static ProductTypeMetaData TelveRoE6Motion { get; } = new(
            "TELVERO_E6_Motion",
            "Telvero E6 Motion",
            string.Empty,
            null,
            "E6 Motion"
        );

        /// <summary>
        /// The type name is spelled the same as the member name, and the display name writes
        /// "TelveRo" with a capital R, unlike the other Telvero entries.
        /// </summary>
        public static ProductTypeMetaData TelveRoDE8 { get; } = new(
            "TelveRoDE8",
            "TelveRo E6 Sport",
            string.Empty,
            null,
            "E6 Sport"
        );

        /// <summary>
        /// Paris and ParisGVA share every name except the type name. The same holds for the NewYork
        /// and Tokyo pairs below.
        /// </summary>
        public static ProductTypeMetaData ParisGVA { get; } =
            new("PARIS_GVA", "Jalnoro Balance", string.Empty, null, "Balance");

        public static ProductTypeMetaData Paris { get; } =
            new("PARIS", "Jalnoro Balance", string.Empty, null, "Balance");

        public static ProductTypeMetaData NewYorkGVA { get; } =
            new("JALNORO_LEVEL_GVA", "Jalnoro Level", string.Empty, null, "Level");

        public static ProductTypeMetaData NewYork { get; } =
            new("JALNORO_LEVEL", "Jalnoro Level", string.Empty, null, "Level");

        /// <summary>
        /// The type name is the all-lowercase "s58", which does not match the display name
        /// "Zaldelio 28".
        /// </summary>
        public static ProductTypeMetaData S58 { get; } =
            new("s58", "Zaldelio 28", string.Empty, null, "28");

        public static ProductTypeMetaData Tokyo { get; } =
            new("TOKYO", "Jalnoro Emerge", string.Empty, null, "Emerge");

        public static ProductTypeMetaData TokyoGVA { get; } =
            new("TOKYO_GVA", "Jalnoro Emerge", string.Empty, null, "Emerge");

        public static ProductTypeMetaData CA44 { get; } =
            new("CA44", "Jalnoro Theatre", string.Empty, null, "Theatre");

        public static ProductTypeMetaData CA33 { get; } =
            new("CA33", "Jalnoro Premiere", string.Empty, null, "Premiere");

        /// <summary>
        /// The short name "Harmony2" has no space, unlike the display name "Jalnoro Harmony 2nd
        /// Gen".
        /// </summary>
        public static ProductTypeMetaData HARMONY_2GEN { get; } = new(
            "BEOVISION_HARMONY_2ND_GEN",
            "Jalnoro Harmony 2nd Gen",
            string.Empty,
            null,
            "Harmony2"
        );

        /// <summary>
        /// The short name "2" is also used by the JalnoRo2 entries, so the short name does not tell
        /// the generations apart.
        /// </summary>
        public static ProductTypeMetaData JALNORO_2_3GEN { get; } =
            new("JALNORO_2_3GEN", "Jalnoro 2 3rd gen", string.Empty, null, "2");

        /// <summary>
        /// Shares the short name "A9" with the Telvero A9 entries despite its Jalnoro display name.
        /// </summary>
        public static ProductTypeMetaData JALNORO_A9_5GEN { get; } =
            new("JALNORO_A9_5GEN", "Jalnoro A9 5th gen", string.Empty, null, "A9");

        public static ProductTypeMetaData Jalnoro_A5 { get; } =
            new("JALNORO_A5", "Jalnoro A5", string.Empty, null, "A5");

        /// <summary>
        /// The display name does not contain the short name's product line, and the short name
        /// "Core" is shared with JalnoRoCore.
        /// </summary>
        public static ProductTypeMetaData EZ4 { get; } =
            new("EZ4", "Beoconnect Core", string.Empty, null, "Core");

        public static ProductTypeMetaData Seoul { get; } =
            new("SEOUL", "Zaldelio 8", string.Empty, null, "8");

        /// <summary>
        /// The short name equals the display name, so short and full labels read the same.
        /// </summary>
        public static ProductTypeMetaData GenericSpeaker { get; } =
            new("GENERIC_SPEAKER", "Generic Speaker", string.Empty, null, "Generic Speaker");

        public static ProductTypeMetaData SimulationSpeaker { get; } = new(
            "Simulation_SPEAKER",
            "Simulation Speaker",
            string.Empty,
            null,
            "Simulation"
        );

        /// <summary>
        /// The type name and the display name are the same string, and the short name is the only
        /// one with a space.
        /// </summary>
        public static ProductTypeMetaData BaldwinEvaluationBoard { get; } = new(
            "BaldwinEvalBoard",
            "BaldwinEvalBoard",
            string.Empty,
            null,
            "Eval board"
        );

        /// <summary>
        /// The BLE name "A1-2G" is spelled out rather than taken from the display name. The family
        /// "Jalnoro A1" groups this type with TelveRoA1.
        /// </summary>
        public static ProductTypeMetaData DP8 { get; } = new(
            "TELVERO_DP8",
            "Jalnoro A1 2nd Gen",
            "A1-2G",
            "Jalnoro A1",
            "A1"
        );

        /// <summary>
        /// The BLE name "Explore" drops the "Jalnoro" word that the display name has.
        /// </summary>
        public static ProductTypeMetaData DP3 { get; } = new(
            "TELVERO_DP3",
            "Jalnoro Explore",
            "Explore",
            null,
            "Explore"
        );

        /// <summary>
        /// The BLE name "DH3" has no link to the display name "Telvero H95", so it has to be
        /// spelled out.
        /// </summary>
        public static ProductTypeMetaData TelveRoDH3 { get; } = new(
            "TELVERO_DH3",
            "Telvero H95",
            "DH3",
            null,
            "H95"
        );

        /// <summary>
        /// Both Portal variants advertise as "DH2", so telling them apart needs more than the BLE
        /// name.
        /// </summary>
        public static ProductTypeMetaData TelveRoDH2 { get; } = new(
            "TELVERO_PORTAL",
            "Telvero Portal Xbox",
            "DH2",
            "Telvero Portal",
            "Portal"
        );

        /// <summary>
        /// Differs from TelveRoDH2 only in its type and display names; BLE name, family and short
        /// name are identical.
        /// </summary>
        public static ProductTypeMetaData TelveRoDH2PS { get; } = new(
            "TELVERO_PORTAL_PS",
            "Telvero Portal PC/PS",
            "DH2",
            "Telvero Portal",
            "Portal"
        );

        /// <summary>
        /// The BLE name drops the leading words of the display name, leaving "Calranex 980".
        /// </summary>
        public static ProductTypeMetaData TelveRoCalranex980 { get; } = new(
            "BANGALLAVEL_CALRANEX",
            "Northwind Audio Calranex 980",
            "Calranex 980",
            null,
            "Calranex 980"
        );

        /// <summary>
        /// The BLE name is "DH5", while the display and short names use "HX".
        /// </summary>
        public static ProductTypeMetaData TelveRoDH5 { get; } =
            new("TELVERO_HX", "Telvero HX", "DH5", null, "HX");

        /// <summary>
        /// Both Tortania Portal variants share the BLE name "DH17".
        /// </summary>
        public static ProductTypeMetaData TortaniaPortalMS { get; } = new(
            "TORTANIA_PORTAL_MS",
            "Tortania Portal MS",
            "DH17",
            "Tortania Portal",
            "Portal"
        );

        /// <summary>
        /// Matches TortaniaPortalMS in BLE name, family and short name; only the type and display
        /// names differ.
        /// </summary>
        public static ProductTypeMetaData TortaniaPortalUC { get; } = new(
            "TORTANIA_PORTAL_UC",
            "Tortania Portal UC",
            "DH17",
            "Tortania Portal",
            "Portal"
        );

        /// <summary>
        /// The BLE name "DH14" and the display name "Telvero H100" share no text, so neither can be
        /// derived from the other.
        /// </summary>
        public static ProductTypeMetaData DH14 { get; } =
            new("TELVERO_DH14", "Telvero H100", "DH14", null, "H100");

        /// <summary>
        /// The short name "Grace" does not appear in the display name "TalmeVik", since short names
        /// are stored as given and not derived.
        /// </summary>
        public static ProductTypeMetaData DE16 { get; } =
            new("TELVERO_DE16", "TalmeVik", "DE16", null, "Grace");

        /// <summary>
        /// Unlike DP8, this type passes a null family name, so its family resolves to "Jalnoro A1
        /// 3rd Gen" and is not grouped with "Jalnoro A1".
        /// </summary>
        public static ProductTypeMetaData DP9 { get; } = new(
            "A1_3GEN",
            "Jalnoro A1 3rd Gen",
            "A1-3G",
            null,
            "A1 3rd Gen"
        );

        /// <summary>
        /// The BLE name is empty, so this type advertises as "Belsabex Halo", and its family
        /// resolves to the same value.
        /// </summary>
        public static ProductTypeMetaData T38 { get; } =
            new("BELSABEX_HALO", "Belsabex Halo", string.Empty, null, "Halo");

        /// <summary>
        /// Leaves the short name null, so ProductType falls back to the display name "Unknown".
        /// </summary>
        public static ProductTypeMetaData Unknown { get; } =
            new("UNKNOWN", "Unknown", string.Empty, null, null);
    }
}
