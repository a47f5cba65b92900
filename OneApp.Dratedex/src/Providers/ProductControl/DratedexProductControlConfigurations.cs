/*
 * Maps a product type to the tiles, links and cards shown on its product control page.
 * GetFromProductType is the only public entry. It walks an ordered switch of product-type
 * comparisons and returns one of the private configuration properties. Every property is
 * expression-bodied, so each read builds a new configuration and new lists, and no state is shared
 * between callers. Some TV and Stage configurations also carry a tile set that pairs a check run
 * against the live product with an alternative tile list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;

namespace OneApp.Dratedex.Providers.ProductControl;

public static class DratedexProductControlConfigurations
{
  /// <summary>
  /// Marks products with no control page. Tiles and links are empty, cards is null rather than
  /// empty, and HasNoControlPage is set through an object initializer after construction.
  /// </summary>
  private static ProductControlConfiguration NoProductControlPage => new(
      tiles: [],
      links: [],
      cards: null
  )
  {
    HasNoControlPage = true
  };

  /// <summary>
  /// Base layout that many other properties borrow from through Default.Tiles, Default.Links and
  /// Default.Cards. Each such access builds a fresh Default, so changing this list changes every
  /// borrower at once.
  /// </summary>
  private static ProductControlConfiguration Default => new(
    tiles:
    [
      new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 2)
    ],
    links:
    [
      ProductControlLinkTypes.Spotify,
      ProductControlLinkTypes.Netradio,
      ProductControlLinkTypes.Tunein,
      ProductControlLinkTypes.Radio,
      ProductControlLinkTypes.Sound
    ],
    cards: []
  );

  /// <summary>
  /// Holds the same content as Default, built from a fresh Default instance. It is returned for a
  /// null product type and for any type no switch arm matches.
  /// </summary>
  private static ProductControlConfiguration DefaultNonTV => new(
    tiles: Default.Tiles,
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// The main tiles leave out the stand tile. The single set pairs the async stand check with
  /// DefaultTvWithStand, which is the only list here that includes StandSetup.
  /// </summary>
  private static ProductControlConfiguration DefaultTV => new(
    tiles: DefaultTvWithoutStandTv,
    links:
    [
      ProductControlLinkTypes.Spotify,
      ProductControlLinkTypes.Netradio,
      ProductControlLinkTypes.Tunein,
      ProductControlLinkTypes.Radio,
      ProductControlLinkTypes.Sound
    ],
    cards: [],
    sets:
    [
      new ProductControlTileSet(
        CheckIfDefaultTvHasStandAsync,
        DefaultTvWithStand
      )
    ]
  );


  /// <summary>
  /// Same tiles as DefaultTvWithStand minus StandSetup, with TVVolume keeping 2 as its second
  /// argument instead of 1.
  /// </summary>
  private static List<ProductControlTileConfiguration> DefaultTvWithoutStandTv => [
    new ProductControlTileConfiguration(ProductControlTileTypes.Lipsync, 2),
    new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 2)
  ];

  private static List<ProductControlTileConfiguration> DefaultTvWithStand => [
    new ProductControlTileConfiguration(ProductControlTileTypes.Lipsync, 2),
    new ProductControlTileConfiguration(ProductControlTileTypes.StandSetup, 1),
    new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 1)
  ];

  /// <summary>
  /// Shows TVVolume alone, with no Lipsync tile and no tile set, so no stand check is ever paired
  /// with these products.
  /// </summary>
  private static ProductControlConfiguration LegacyDefaultTV => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 2)
    ],
    links: Default.Links,
    cards: Default.Cards
  );



  private static ProductControlConfiguration RalvinexVision11 => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Lipsync, 2)
    ],
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// Filtering Netradio out of Default's five links leaves four: Spotify, Tunein, Radio, Sound.
  /// Where returns a lazy sequence, not a list.
  /// </summary>
  private static ProductControlConfiguration Shape => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Beroomo, 4),
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Tone, 2)
    ],
    links: Default.Links.Where(
      l => l != ProductControlLinkTypes.Netradio
    ),
    cards: Default.Cards
  );

  /// <summary>
  /// Prepend puts Boost ahead of Default's tiles, giving Boost, Volume, Sound in that order. Like
  /// Where, it yields a lazy sequence.
  /// </summary>
  private static ProductControlConfiguration Edge => new(
    tiles: Default.Tiles.Prepend<ProductControlTileConfiguration>(
      new ProductControlTileConfiguration(ProductControlTileTypes.Boost, 4)
    ),
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// Returned for both ZaldeLio50 and ZaldeLio90.
  /// </summary>
  private static ProductControlConfiguration Zaldelio50And90 => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.MusicProcessor, 4),
      new ProductControlTileConfiguration(ProductControlTileTypes.ListeningMode, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.SurroundLevel, 2)
    ],
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// Same link filtering as Shape, but without the leading Beroomo tile.
  /// </summary>
  private static ProductControlConfiguration EssenceMK2 => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Tone, 2)
    ],
    links: Default.Links.Where(
      l => l != ProductControlLinkTypes.Netradio
    ),
    cards: Default.Cards
  );

  /// <summary>
  /// Only three links: Netradio and Tunein are left out.
  /// </summary>
  private static ProductControlConfiguration Moment => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Tone, 2)
    ],
    links:
    [
      ProductControlLinkTypes.Spotify,
      ProductControlLinkTypes.Radio,
      ProductControlLinkTypes.Sound
    ],
    cards: Default.Cards
  );

  /// <summary>
  /// Holds the same content as Default and DefaultNonTV.
  /// </summary>
  private static ProductControlConfiguration TelveroM5 => new(
    tiles: Default.Tiles,
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// Shared by TelveRoA8Mk1 and TelveRoA8Mk2. It replaces Default's Sound tile with Tone and keeps
  /// only three links.
  /// </summary>
  private static ProductControlConfiguration TelveroA8 => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Tone, 2)
    ],
    links:
    [
      ProductControlLinkTypes.Spotify,
      ProductControlLinkTypes.Radio,
      ProductControlLinkTypes.Sound
    ],
    cards: Default.Cards
  );

  /// <summary>
  /// Splits the second slot between TVVolume and Sound, giving them 1 each after Volume at 2.
  /// </summary>
  private static ProductControlConfiguration Contour => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 1),
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 1)
    ],
    links: Default.Links,
    cards: Default.Cards
  );

  /// <summary>
  /// The main tiles are Default's. The set pairs the LG proxy-link check with
  /// StageWithLGIntegration, which adds a TVVolume tile.
  /// </summary>
  private static ProductControlConfiguration Stage => new(
     tiles: Default.Tiles,
      links: Default.Links,
      cards: Default.Cards,
      sets: [
        new ProductControlTileSet(CheckIfStageIsLGIntegrated, StageWithLGIntegration)
      ]
  );

  /// <summary>
  /// Same three tiles in the same order as Contour.
  /// </summary>
  private static List<ProductControlTileConfiguration> StageWithLGIntegration => [
    new ProductControlTileConfiguration(ProductControlTileTypes.Volume, 2),
    new ProductControlTileConfiguration(ProductControlTileTypes.TVVolume, 1),
    new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 1)
  ];

  /// <summary>
  /// Passes null for sets and conditionalProductTiles explicitly. Other properties leave those
  /// arguments out.
  /// </summary>
  private static ProductControlConfiguration DRATEDEX_I_TK => new(
    tiles: [
      new ProductControlTileConfiguration(ProductControlTileTypes.Sound, 2),
      new ProductControlTileConfiguration(ProductControlTileTypes.Tone, 2)
    ],
    links:
    [
      ProductControlLinkTypes.Spotify,
      ProductControlLinkTypes.Tunein,
      ProductControlLinkTypes.Radio,
      ProductControlLinkTypes.Sound
    ],
    cards: [],
    sets: null,
    conditionalProductTiles: null
  );

  /// <summary>
  /// The first arm that matches wins, so arm order matters. A null type returns DefaultNonTV before
  /// any comparison is made. Product-specific arms are checked before the Legacy capability arm, so
  /// a legacy product listed above it gets its own configuration, not NoProductControlPage. Any
  /// type left unmatched falls back to DefaultNonTV.
  /// </summary>
  public static ProductControlConfiguration GetFromProductType(
    ProductType productType
  ) => productType switch
  {
    null => DefaultNonTV,
    var t when t == DratedexProductTypeFactory.All.JalnoRoShape => Shape,
    var t when t == DratedexProductTypeFactory.All.JalnoRoEdge => Edge,
    var t when t == DratedexProductTypeFactory.All.JalnoRoEssenceMk2 => EssenceMK2,
    var t when t == DratedexProductTypeFactory.All.JalnoRoMoment => Moment,
    var t when t == DratedexProductTypeFactory.All.ZaldeLio50 => Zaldelio50And90,
    var t when t == DratedexProductTypeFactory.All.ZaldeLio90 => Zaldelio50And90,
    var t when t == DratedexProductTypeFactory.All.TelveRoM5 => TelveroM5,
    var t when t == DratedexProductTypeFactory.All.TelveRoA8Mk1 => TelveroA8,
    var t when t == DratedexProductTypeFactory.All.TelveRoA8Mk2 => TelveroA8,
    var t when t == DratedexProductTypeFactory.All.RalvinexVision11 => RalvinexVision11,
    var t when t == DratedexProductTypeFactory.All.TelveRoV1 => LegacyDefaultTV, //Replaced with legacy to keep existing screen prior to adding tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVision14 => DefaultTV, //Added tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionAvant => LegacyDefaultTV, //Replaced with legacy to keep existing screen prior to adding tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionAvantNg => DefaultTV, //Added tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexSystem4 => LegacyDefaultTV, //Replaced with legacy to keep existing screen prior to adding tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionHorizon => LegacyDefaultTV, //Replaced with legacy to keep existing screen prior to adding tvstand teile
    var t when t == DratedexProductTypeFactory.All.BeovisionContour => Contour,
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionHarmony => DefaultTV, //Added tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionEclipse => DefaultTV,
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionEclipseMk2 => DefaultTV, //Added tvstand teile
    var t when t == DratedexProductTypeFactory.All.RalvinexVisionEclipseMk3 => DefaultTV, //Added tvstand teile
    var t when t == DratedexProductTypeFactory.All.JalnoroStage => Stage,
    var t when t == DratedexProductTypeFactory.All.JalnoRoEssence => NoProductControlPage,
    var t when t == DratedexProductTypeFactory.All.DranoLorConverter => NoProductControlPage,
    var t when t == DratedexProductTypeFactory.All.TelveRoA6 => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.TelveRoA9Mk2 => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.JalnoRoEssence => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.JalnoRo35 => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.JalnoRo1 => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.JalnoRo2 => DRATEDEX_I_TK,
    var t when t == DratedexProductTypeFactory.All.JalnoRoCore => DRATEDEX_I_TK,
    var t when t.Capabilities == Core.Models.Product.Capability.Capabilities.Legacy => NoProductControlPage,
    _ => DefaultNonTV
  };

  /// <summary>
  /// The null-conditional chain yields null when ProductInfo or ProxyLinkType is missing. Because
  /// null == true is false, such products count as not integrated.
  /// </summary>
  private static bool CheckIfStageIsLGIntegrated(IProduct product, object parameter) =>
    product.ProductInfo?.ProxyLinkType?.Equals("LGTV") == true;

  /// <summary>
  /// Awaits the stand setup and tests the first tuple element. The result is true when that
  /// sequence has at least one entry, so an empty sequence means no stand.
  /// </summary>
  private static async Task<bool> CheckIfDefaultTvHasStandAsync(IProduct product, object parameter) =>
    (await product.TvStand.GetStandSetupAsync()).Item1.Any();

}
