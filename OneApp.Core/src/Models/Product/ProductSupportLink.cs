/*
 * Holds a fixed catalogue of support pages, one static list per product model, each entry pairing
 * an address with a label. Every list is built by a static property initializer that reads the
 * DisplayName of a ProductTypeMetaData member, so that type must be usable before any list here is
 * first read. Most lists hold one entry, and only RalvinexVision11 and RalvinexSystem4 hold two.
 * Several entries carry an empty Url, and some addresses and labels are shared between lists.
 * Property names often differ from the metadata members that supply their labels, so the
 * initializer, not the property name, decides which label appears.
 */
namespace OneApp.Core.Models.Product;

/// <summary>
/// The primary constructor stores both arguments as given and checks neither, so an empty link is
/// accepted and kept as the Url. Equals is not overridden, so two entries with the same Url and
/// DisplayName still compare as different objects.
/// </summary>
public class ProductSupportLink(string link, string linkDisplayName)
{
    /// <summary>
    /// Read-only after construction and set once from the link parameter. It holds string.Empty for
    /// JalnoRoEssenceMk2, Playmaker, TelveRoV1 and the other entries built with string.Empty.
    /// </summary>
    public string Url { get; } = link;
    /// <summary>
    /// Stored exactly as passed. For most entries it is a model's DisplayName unchanged, but
    /// RalvinexVision11 and RalvinexSystem4 append a remote name to it.
    /// </summary>
    public string DisplayName { get; } = linkDisplayName;

    /// <summary>
    /// Each property has only a getter with an initializer, so its list is created once, when the
    /// type is initialized, and every read returns that same instance. The list is an ordinary
    /// mutable List, so an Add or Remove by one caller changes what every later reader sees. The
    /// label string is captured at that moment, so later metadata reassignments are not reflected
    /// here.
    /// </summary>
    public static List<ProductSupportLink> JalnoRo1 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007997231-Jalnoro-1", ProductTypeMetaData.JalnoRo1.DisplayName)];

    /// <summary>
    /// Same host as JalnoRo1 but a different section id. JalnoRo35 below reuses this id and slug
    /// under the other host.
    /// </summary>
    public static List<ProductSupportLink> JalnoRo2 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007998431-Jalnoro-2", ProductTypeMetaData.JalnoRo2.DisplayName)];

    public static List<ProductSupportLink> JalnoRoEdge { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360006523892-Jalnoro-Edge", ProductTypeMetaData.JalnoRoEdge.DisplayName)];

    /// <summary>
    /// Hosts vary even within one product family, as JalnoRo1 and JalnoRoCore show. Each address is
    /// used exactly as written, with no host chosen at run time.
    /// </summary>
    public static List<ProductSupportLink> JalnoRoCore { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007797671-Jalnoro-Core", ProductTypeMetaData.JalnoRoCore.DisplayName)];

    /// <summary>
    /// This entry reuses the section id and slug that JalnoRo2 uses, under a different host. It is
    /// labelled with the JalnoRo35 display name, so the label and the page title differ.
    /// </summary>
    public static List<ProductSupportLink> JalnoRo35 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007998431-Jalnoro-2", ProductTypeMetaData.JalnoRo35.DisplayName)];

    public static List<ProductSupportLink> JalnoRoMoment { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360009197472-Jalnoro-Moment", ProductTypeMetaData.JalnoRoMoment.DisplayName)];

    /// <summary>
    /// The Url is empty while the label still comes from the metadata, so this entry has a name but
    /// no address.
    /// </summary>
    public static List<ProductSupportLink> JalnoRoEssenceMk2 { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.JalnoRoEssenceMk2.DisplayName)];

    public static List<ProductSupportLink> TelveRoA9Mk1 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360008018871-Telvero-A9-1st-Gen", ProductTypeMetaData.TelveRoA9Mk1.DisplayName)];

    public static List<ProductSupportLink> TelveRoA9Mk2 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360008018891-Telvero-A9-2nd-Gen", ProductTypeMetaData.TelveRoA9Mk2.DisplayName)];

    public static List<ProductSupportLink> TelveRoA6 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360009136511-Telvero-A6", ProductTypeMetaData.TelveRoA6.DisplayName)];

    public static List<ProductSupportLink> TelveRoA8Mk1 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360009023772-Telvero-A8", ProductTypeMetaData.TelveRoA8Mk1.DisplayName)];

    /// <summary>
    /// Holds the same address as TelveRoA8Mk1. Only the label source differs (TelveRoA8Mk2 instead
    /// of TelveRoA8Mk1), so both models point to one section.
    /// </summary>
    public static List<ProductSupportLink> TelveRoA8Mk2 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360009023772-Telvero-A8", ProductTypeMetaData.TelveRoA8Mk2.DisplayName)];

    /// <summary>
    /// The property is named Playmaker, but its label is read from PlaymakerMk1. The Url is empty.
    /// </summary>
    public static List<ProductSupportLink> Playmaker { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.PlaymakerMk1.DisplayName)];

    public static List<ProductSupportLink> RalvinexLit12 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360003947231-Beolit-12", ProductTypeMetaData.RalvinexLit12.DisplayName)];

    public static List<ProductSupportLink> TelveRoM5 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007931191-Telvero-M5", ProductTypeMetaData.TelveRoM5.DisplayName)];

    public static List<ProductSupportLink> TelveRoM3 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008727172-Telvero-M3", ProductTypeMetaData.TelveRoM3.DisplayName)];

    /// <summary>
    /// Only the label is filled in; the Url is string.Empty.
    /// </summary>
    public static List<ProductSupportLink> TelveRoV1 { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.TelveRoV1.DisplayName)];

    /// <summary>
    /// This is one of two models with two entries: one label per remote ("belsabex one" and
    /// "ralvinex4"), both with an empty Url. The text is appended to the model's DisplayName, so the
    /// result reads, for example, "&lt;DisplayName&gt; with ralvinex4".
    /// </summary>
    public static List<ProductSupportLink> RalvinexVision11 { get; } =
    [
        new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexVision11.DisplayName + " with belsabex one"),
        new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexVision11.DisplayName + " with ralvinex4")
    ];

    /// <summary>
    /// RalvinexVisionAvant and RalvinexVisionAvantNg each read their own metadata label, but both
    /// carry an empty Url.
    /// </summary>
    public static List<ProductSupportLink> RalvinexVisionAvant { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexVisionAvant.DisplayName)];

    public static List<ProductSupportLink> RalvinexVisionAvantNg { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexVisionAvantNg.DisplayName)];

    /// <summary>
    /// This list follows the same two-remote pattern as RalvinexVision11: two entries with empty Urls,
    /// told apart only by the appended remote name.
    /// </summary>
    public static List<ProductSupportLink> RalvinexSystem4 { get; } =
    [
        new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexSystem4.DisplayName + " with belsabex one"),
        new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexSystem4.DisplayName + " with ralvinex4")
    ];

    /// <summary>
    /// Also has an empty Url, like JalnoRoEssenceMk2 above. The two differ only in the metadata
    /// member that gives the label.
    /// </summary>
    public static List<ProductSupportLink> JalnoRoEssence { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.JalnoRoEssence.DisplayName)];

    public static List<ProductSupportLink> RalvinexVision14 { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.RalvinexVision14.DisplayName)];
        
    /// <summary>
    /// The address slug and the property name use different words. Only the metadata member named
    /// here decides the label.
    /// </summary>
    public static List<ProductSupportLink> RalvinexVisionHorizon { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008628892-Beovision-Horizon", ProductTypeMetaData.RalvinexVisionHorizon.DisplayName)];

    public static List<ProductSupportLink> JalnoRoShape { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007122831-Jalnoro-Shape", ProductTypeMetaData.JalnoRoShape.DisplayName)];

    /// <summary>
    /// Carries an empty Url and the GenericSpeaker metadata label.
    /// </summary>
    public static List<ProductSupportLink> GenericSpeaker { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.GenericSpeaker.DisplayName)];

    public static List<ProductSupportLink> RalvinexVisionEclipse { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007700252-Beovision-Eclipse", ProductTypeMetaData.RalvinexVisionEclipse.DisplayName)];

    public static List<ProductSupportLink> RalvinexVisionHarmony { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360008354432-Beovision-Harmony", ProductTypeMetaData.RalvinexVisionHarmony.DisplayName)];

    /// <summary>
    /// Has an empty Url, like the other entries built with string.Empty.
    /// </summary>
    public static List<ProductSupportLink> DranoLorConverter { get; } =
        [new ProductSupportLink(string.Empty, ProductTypeMetaData.DranoLorConverter.DisplayName)];

    public static List<ProductSupportLink> ZaldeLio50 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008761451-Zaldelio-50", ProductTypeMetaData.ZaldeLio50.DisplayName)];

    public static List<ProductSupportLink> ZaldeLio90 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360008761471-Zaldelio-90", ProductTypeMetaData.ZaldeLio90.DisplayName)];

    public static List<ProductSupportLink> RalvinexLit15 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360003947251-Beolit-15", ProductTypeMetaData.RalvinexLit15.DisplayName)];

    public static List<ProductSupportLink> RalvinexLit17 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007915452-Beolit-17", ProductTypeMetaData.RalvinexLit17.DisplayName)];

    /// <summary>
    /// From here on, property names use the Telvero spelling while the metadata members use TelveRo
    /// (TelveroP2 reads TelveRoP2). A search for one spelling will not find the other.
    /// </summary>
    public static List<ProductSupportLink> TelveroP2 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007913791-Telvero-P2", ProductTypeMetaData.TelveRoP2.DisplayName)];

    public static List<ProductSupportLink> TelveroA1 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007913771-Telvero-A1", ProductTypeMetaData.TelveRoA1.DisplayName)];

    public static List<ProductSupportLink> TelveroA2 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008018831-Telvero-A2", ProductTypeMetaData.TelveRoA2.DisplayName)];

    /// <summary>
    /// The label comes from TelveRoA2mk2, with a lower-case mk, unlike the Mk2 in the property
    /// name.
    /// </summary>
    public static List<ProductSupportLink> TelveroA2Mk2 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008018851-Telvero-A2-Active", ProductTypeMetaData.TelveRoA2mk2.DisplayName)];

    public static List<ProductSupportLink> TelveroS3 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007398692-Telvero-S3", ProductTypeMetaData.TelveRoS3.DisplayName)];

    public static List<ProductSupportLink> TelveroH7 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360003940312-Telvero-H7", ProductTypeMetaData.TelveRoH7.DisplayName)];

    public static List<ProductSupportLink> TelveroH8 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007916452-Telvero-H8", ProductTypeMetaData.TelveRoH8.DisplayName)];

    public static List<ProductSupportLink> TelveroH5 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008017891-Telvero-H5", ProductTypeMetaData.TelveRoH5.DisplayName)];

    public static List<ProductSupportLink> TelveroE6 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007914272-Telvero-E6", ProductTypeMetaData.TelveRoE6.DisplayName)];

    public static List<ProductSupportLink> TelveroE6Motion { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360008017931-Telvero-E6-Motion", ProductTypeMetaData.TelveRoE6Motion.DisplayName)];

    public static List<ProductSupportLink> TelveroH9 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007703492-Telvero-H9", ProductTypeMetaData.TelveRoH9.DisplayName)];

    public static List<ProductSupportLink> TelveroH9i { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007526532-Telvero-H9i", ProductTypeMetaData.TelveRoH9i.DisplayName)];

    public static List<ProductSupportLink> TelveroH4 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007703552-Telvero-H4", ProductTypeMetaData.TelveRoH4.DisplayName)];

    public static List<ProductSupportLink> TelveroE8 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007312332-Telvero-E8", ProductTypeMetaData.TelveRoE8.DisplayName)];

    /// <summary>
    /// The property says Mk2 while the metadata member says MKII. The Motion variant below follows
    /// the same split.
    /// </summary>
    public static List<ProductSupportLink> TelveroE8Mk2 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007764531-Telvero-E8-2-0", ProductTypeMetaData.TelveRoE8MKII.DisplayName)];

    public static List<ProductSupportLink> TelveroE8Mk2Motion { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007764551-Telvero-E8-Motion", ProductTypeMetaData.TelveRoE8MKIIMotion.DisplayName)];

    public static List<ProductSupportLink> TelveroH8i { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007916472-Telvero-H8i", ProductTypeMetaData.TelveRoH8i.DisplayName)];

    /// <summary>
    /// Reads its label from TelveRoH93Gen, whose suffix order differs from the property's H9Gen3.
    /// </summary>
    public static List<ProductSupportLink> TelveroH9Gen3 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007703452-Telvero-H9-3rd-Gen", ProductTypeMetaData.TelveRoH93Gen.DisplayName)];

    public static List<ProductSupportLink> TelveroP6 { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007808372-Telvero-P6", ProductTypeMetaData.TelveRoP6.DisplayName)];

    public static List<ProductSupportLink> TelveroEarset { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360003940172-Telvero-Earset", ProductTypeMetaData.TelveRoEarSet.DisplayName)];

    public static List<ProductSupportLink> JalnoRoStage { get; } =
        [new ProductSupportLink("https://helpdesk.example/hc/sections/360007797571-Jalnoro-Stage-", ProductTypeMetaData.JalnoroStage.DisplayName)];

    /// <summary>
    /// Paris, Oslo, Explore, Emerge, Level, A1Mk2 and Zaldelio28 read labels from metadata members
    /// with unrelated names: Paris uses Paris, Oslo uses T38, Explore uses DP3, Emerge uses Tokyo,
    /// Level uses NewYork, A1Mk2 uses DP8 and Zaldelio28 uses S58. To change a label, edit the
    /// member named in the initializer.
    /// </summary>
    public static List<ProductSupportLink> Paris { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008022911-Jalnoro-Balance", ProductTypeMetaData.Paris.DisplayName)];

    public static List<ProductSupportLink> Oslo { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360010076651-Belsabex-Halo", ProductTypeMetaData.T38.DisplayName)];

    public static List<ProductSupportLink> Explore { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005759398-Jalnoro-Explore", ProductTypeMetaData.DP3.DisplayName)];

    public static List<ProductSupportLink> Emerge { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005512397-Jalnoro-Emerge", ProductTypeMetaData.Tokyo.DisplayName)];

    public static List<ProductSupportLink> Level { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360011988771-Jalnoro-Level", ProductTypeMetaData.NewYork.DisplayName)];

    /// <summary>
    /// The property keeps the Beolit spelling from the slug, while the label comes from
    /// RalvinexLit20.
    /// </summary>
    public static List<ProductSupportLink> Beolit20 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360010671932-Beolit-20", ProductTypeMetaData.RalvinexLit20.DisplayName)];

    public static List<ProductSupportLink> A1Mk2 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360008429011-Jalnoro-A1-2nd-Gen", ProductTypeMetaData.DP8.DisplayName)];

    public static List<ProductSupportLink> Zaldelio28 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005615057-Zaldelio-28", ProductTypeMetaData.S58.DisplayName)];

    /// <summary>
    /// Zaldelio8 points to the same Zaldelio 28 section as Zaldelio28 and differs only in its label
    /// source (Seoul instead of S58).
    /// </summary>
    public static List<ProductSupportLink> Zaldelio8 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005615057-Zaldelio-28", ProductTypeMetaData.Seoul.DisplayName)];

    /// <summary>
    /// Portal and PortalPS are separate lists with separate addresses, labelled from TelveRoDH2 and
    /// TelveRoDH2PS respectively.
    /// </summary>
    public static List<ProductSupportLink> Portal { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005404177-Telvero-Portal", ProductTypeMetaData.TelveRoDH2.DisplayName)];

    public static List<ProductSupportLink> PortalPS { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/4415873531793-Telvero-Portal-PC-PS", ProductTypeMetaData.TelveRoDH2PS.DisplayName)];

    /// <summary>
    /// TelveRoEQ reads its label from DE9, and TelveRoEX below reads from DE10. Neither metadata
    /// member carries the EQ or EX name.
    /// </summary>
    public static List<ProductSupportLink> TelveRoEQ { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/4403196727569-Telvero-EQ", ProductTypeMetaData.DE9.DisplayName)];

    /// <summary>
    /// TelveRoHX takes its label from TelveRoDH5, and TelveRoH95 below takes its label from
    /// TelveRoDH3.
    /// </summary>
    public static List<ProductSupportLink> TelveRoHX { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360005366158-Telvero-HX", ProductTypeMetaData.TelveRoDH5.DisplayName)];

    public static List<ProductSupportLink> TelveRoH95 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360010059272-Telvero-H95", ProductTypeMetaData.TelveRoDH3.DisplayName)];

    public static List<ProductSupportLink> TelveRoE8Sport { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360009083631-Telvero-E8-Sport", ProductTypeMetaData.TelveRoE8Sport.DisplayName)];

    public static List<ProductSupportLink> TelveRoH4Mk2 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007703512-Telvero-H4-2nd-Gen", ProductTypeMetaData.TelveRoH4MKII.DisplayName)];

    public static List<ProductSupportLink> TelveRoE8Mk3 { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/360007756292-Telvero-E8-3rd-Gen", ProductTypeMetaData.TelveRoE8MKIII.DisplayName)];

    public static List<ProductSupportLink> TelveRoEX { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/4409556520337-Telvero-EX", ProductTypeMetaData.DE10.DisplayName)];

    /// <summary>
    /// The address ends in a bare numeric section id with no slug, unlike most entries above.
    /// </summary>
    public static List<ProductSupportLink> TelveroEleven { get; } =
        [new ProductSupportLink("https://support.example/hc/sections/29122754962961", ProductTypeMetaData.DE11.DisplayName)];


    /// <summary>
    /// JalnoroTheatre, JalnoroPremiere and Harmony2ndGen all hold this address and the CA44 label.
    /// The three lists show identical values even though each entry is built as its own object.
    /// </summary>
    public static List<ProductSupportLink> JalnoroTheatre { get; } = [ new ProductSupportLink("https://support.example/hc/sections/4955757376785-Jalnoro-Theatre", ProductTypeMetaData.CA44.DisplayName)];

    /// <summary>
    /// This entry takes its label from CA44, not from a Premiere-specific metadata entry, so it
    /// shows the same name as JalnoroTheatre.
    /// </summary>
    public static List<ProductSupportLink> JalnoroPremiere { get; } = [ new ProductSupportLink("https://support.example/hc/sections/4955757376785-Jalnoro-Theatre", ProductTypeMetaData.CA44.DisplayName)];

    /// <summary>
    /// The third list built from this address and the CA44 label. Each initializer is separate, so
    /// editing one of the three leaves the other two unchanged.
    /// </summary>
    public static List<ProductSupportLink> Harmony2ndGen { get; } = [ new ProductSupportLink("https://support.example/hc/sections/4955757376785-Jalnoro-Theatre", ProductTypeMetaData.CA44.DisplayName)];

    /// <summary>
    /// JALNORO_A9_5GEN, JALNORO_2_3GEN and Jalnoro_A5 use different casing from each other and from
    /// the metadata members used above. The exact member name must be copied when adding similar
    /// entries.
    /// </summary>
    public static List<ProductSupportLink> JalnoroA9Gen5 { get; } = [ new ProductSupportLink("https://support.example/hc/sections/11963101056401-Jalnoro-A9-5th-Gen", ProductTypeMetaData.JALNORO_A9_5GEN.DisplayName)];

    public static List<ProductSupportLink> Jalnoro2Gen3 { get; } = [ new ProductSupportLink("https://support.example/hc/sections/11963090938897-Jalnoro-2-3rd-Gen", ProductTypeMetaData.JALNORO_2_3GEN.DisplayName)];

    public static List<ProductSupportLink> JalnoroA5 { get; } = [ new ProductSupportLink("https://support.example/hc/sections/14114599323153-Jalnoro-A5", ProductTypeMetaData.Jalnoro_A5.DisplayName)];

    /// <summary>
    /// Like TelveroEleven, this address ends in a bare section id with no slug.
    /// </summary>
    public static List<ProductSupportLink> TelveroH100 { get; } = [ new ProductSupportLink("https://support.example/hc/sections/19395175792529", ProductTypeMetaData.DH14.DisplayName)];

    /// <summary>
    /// Like TelveroH100, this address ends in a bare section id. The label comes from DE16, whose
    /// name shares nothing with TalmeVik.
    /// </summary>
    public static List<ProductSupportLink> TalmeVik { get; } = [ new ProductSupportLink("https://support.example/hc/sections/37056769586065", ProductTypeMetaData.DE16.DisplayName)];
}
