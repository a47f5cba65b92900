/*
 * Chooses the product-control tiles, links, cards and per-product tile variants for a given
 * product type. GetFromProductType compares the type against entries in
 * MozartProductTypeFactory.All and returns one of the expression-bodied properties below, falling
 * back to Default. Each of those properties builds a new configuration every time it is read. The
 * soundbar configurations attach async delegates that look at a connected product and return an
 * alternative tile list, or null when no variant applies. EZ4 instead attaches a synchronous tile
 * set keyed on the product's shape-image setting.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Providers;
using OneApp.Mozart.Factories;

namespace OneApp.Mozart.Providers.ProductControl;

public static class MozartProductControlConfigurations
{
	/// <summary>
	/// Because this is rebuilt on every read, each variant that reads Default.Tiles or
	/// Default.Links gets a sequence from a fresh instance.
	/// </summary>
	private static ProductControlConfiguration Default => new(
		tiles:
		[
			new(ProductControlTileTypes.BALANCE, 4),
			new(ProductControlTileTypes.PLAY, 2),
			new(ProductControlTileTypes.GENERIC_HOME_1, 2),
		],
		links:
		[
			ProductControlLinkTypes.Setup,
			ProductControlLinkTypes.Users,
			ProductControlLinkTypes.Support,
			ProductControlLinkTypes.Info,
			ProductControlLinkTypes.Sound,
		]
	);

	/// <summary>
	/// Seoul is Default with BATTERY placed first, giving the tiles in the order BATTERY, BALANCE,
	/// PLAY, GENERIC_HOME_1.
	/// </summary>
	private static ProductControlConfiguration Seoul => new(
		tiles: Default
			.Tiles
			.Prepend(new(ProductControlTileTypes.BATTERY, 4)),
		links: Default.Links
	);

	/// <summary>
	/// Level reuses Default's tiles and links unchanged.
	/// </summary>
	private static ProductControlConfiguration Level => new(
		tiles: Default.Tiles,
		links: Default.Links
	);

	/// <summary>
	/// A5 builds the same tiles and links as Seoul.
	/// </summary>
	private static ProductControlConfiguration A5 => new(
		tiles: Default
				.Tiles
				.Prepend(new(ProductControlTileTypes.BATTERY, 4)),
		links: Default.Links
		);

	/// <summary>
	/// HasExternalSpeakerBar is set in the object initializer, so it is applied after the
	/// constructor runs.
	/// </summary>
	private static ProductControlConfiguration CA44 => new(
			tiles: SoundBarTiles,
			links:
			[
				ProductControlLinkTypes.Setup,
				ProductControlLinkTypes.Users,
				ProductControlLinkTypes.Support,
				ProductControlLinkTypes.Info,
				ProductControlLinkTypes.Sound,
			],
			conditionalProductTiles: GetCA44ConditionalSet
		)
		{
			HasExternalSpeakerBar = true
		};

	/// <summary>
	/// CA33 matches CA44 in tiles, links and speaker-bar flag, and differs only in its conditional
	/// delegate.
	/// </summary>
	private static ProductControlConfiguration CA33 => new(
		tiles: SoundBarTiles,
		links:
		[
			ProductControlLinkTypes.Setup,
			ProductControlLinkTypes.Users,
			ProductControlLinkTypes.Support,
			ProductControlLinkTypes.Info,
			ProductControlLinkTypes.Sound,
		],
		conditionalProductTiles: GetCA33ConditionalSet
	)
	{
		HasExternalSpeakerBar = true
	};

	/// <summary>
	/// This is the base soundbar list for CA44 and CA33, and it includes PLAY_AND_WALL, which the
	/// standalone lists leave out.
	/// </summary>
	private static List<ProductControlTileConfiguration> SoundBarTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY_AND_WALL, 2),
		new(ProductControlTileTypes.PLAY, 1),
		new(ProductControlTileTypes.GENERIC_HOME_1, 1),
	};

	/// <summary>
	/// GetCA33ConditionalSet picks this list when no speakers are connected and there is no TV
	/// integration. It has the same tiles as Default.
	/// </summary>
	private static List<ProductControlTileConfiguration> SoundBarWithoutListeningPositionTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.GENERIC_HOME_1, 2),
	};

	/// <summary>
	/// GetCA44ConditionalSet picks this list when a stand type is recognised but there is no TV
	/// integration. It adds WIRING_DIAGRAM.
	/// </summary>
	private static List<ProductControlTileConfiguration> CA44WithStandTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY_AND_WALL, 2),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.WIRING_DIAGRAM, 2),
		new(ProductControlTileTypes.GENERIC_HOME_1, 2),
	};

	/// <summary>
	/// Both conditional sets pick this list when TV integration is on and the other condition (a
	/// stand for CA44, standalone for CA33) is false.
	/// </summary>
	private static List<ProductControlTileConfiguration> SoundbarWithLgScreenTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY_AND_WALL, 2),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.GENERIC_HOME_2, 2),
		new(ProductControlTileTypes.GENERIC_HOME_1, 2),
	};

	/// <summary>
	/// CA33 picks this list when it has TV integration and no connected speakers.
	/// </summary>
	private static List<ProductControlTileConfiguration> SoundbarWithLgScreenWithoutListeningPositionTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.GENERIC_HOME_2, 1),
		new(ProductControlTileTypes.GENERIC_HOME_1, 1),
	};

	/// <summary>
	/// CA44 picks this list when it has both a stand and TV integration.
	/// </summary>
	private static List<ProductControlTileConfiguration> CA44WithStandAndLgScreenTiles => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY_AND_WALL, 2),
		new(ProductControlTileTypes.PLAY, 1),
		new(ProductControlTileTypes.GENERIC_HOME_2, 1),
		new(ProductControlTileTypes.WIRING_DIAGRAM, 2),
		new(ProductControlTileTypes.GENERIC_HOME_1, 2),
	};

	/// <summary>
	/// The EZ4LeftRightPlacement link goes ahead of Default's five links, giving six. The single
	/// tile set switches to EZ4WithShape when CheckIfEZ4HasShapeSetup returns true.
	/// </summary>
	private static ProductControlConfiguration EZ4 => new(
		tiles: EZ4WithoutShape,
		links: Default.Links.Prepend(ProductControlLinkTypes.EZ4LeftRightPlacement),
		cards: [
			ProductControlCardTypes.Balance,
			ProductControlCardTypes.Playback,
			ProductControlCardTypes.SelectInput
		],
		sets: new List<ProductControlTileSet>
		{
			new(CheckIfEZ4HasShapeSetup, EZ4WithShape)
		}
	);

	private static List<ProductControlTileConfiguration> EZ4WithoutShape => new()
	{
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.EZ4_RIGHT_LEFT, 1),
		new(ProductControlTileTypes.GENERIC_HOME_1, 1),
	};

	/// <summary>
	/// This is EZ4WithoutShape with a SHAPE tile placed first.
	/// </summary>
	private static List<ProductControlTileConfiguration> EZ4WithShape => new()
	{
		new(ProductControlTileTypes.SHAPE, 4),
		new(ProductControlTileTypes.BALANCE, 4),
		new(ProductControlTileTypes.PLAY, 2),
		new(ProductControlTileTypes.EZ4_RIGHT_LEFT, 1),
		new(ProductControlTileTypes.GENERIC_HOME_1, 1),
	};

	/// <summary>
	/// The first matching branch wins. HARMONY_2GEN shares CA44's configuration, NewYork and
	/// NewYorkGVA both get Level, and any type not listed gets Default.
	/// </summary>
	public static ProductControlConfiguration GetFromProductType(ProductType productType)
	{
		if (productType == MozartProductTypeFactory.All.CA44)
			return CA44;

		else if (productType == MozartProductTypeFactory.All.CA33)
			return CA33;

		else if (productType == MozartProductTypeFactory.All.HARMONY_2GEN)
			return CA44;

		else if (productType == MozartProductTypeFactory.All.Jalnoro_A5)
			return A5;

		else if (productType == MozartProductTypeFactory.All.NewYork)
			return Level;

		else if (productType == MozartProductTypeFactory.All.NewYorkGVA)
			return Level;

		else if (productType == MozartProductTypeFactory.All.EZ4)
			return EZ4;

		else if (productType == MozartProductTypeFactory.All.Seoul)
			return Seoul;

		return Default;
	}

	private static async Task<IEnumerable<ProductControlTileConfiguration>> GetCA33ConditionalSet(IProduct product)
	{
		// Both checks start before anything is awaited, so they run concurrently. If either one
		// throws, WhenAll rethrows and this task faults.
		var gotLGTVIntegrated = CheckIfSoundbarGotLgScreenAsync(product, null);
		var isStandalone = CheckIfSoundbarIsStandaloneAsync(product, null);

		await Task.WhenAll(gotLGTVIntegrated, isStandalone);

		// The combined case must be tested first, otherwise a product that is both integrated and
		// standalone would stop at the integrated-only branch.
		if (gotLGTVIntegrated.Result && isStandalone.Result)
			return SoundbarWithLgScreenWithoutListeningPositionTiles;

		if (gotLGTVIntegrated.Result)
			return SoundbarWithLgScreenTiles;

		if (isStandalone.Result)
			return SoundBarWithoutListeningPositionTiles;

		return null;
	}

	private static async Task<IEnumerable<ProductControlTileConfiguration>> GetCA44ConditionalSet(IProduct product)
	{
		// A missing ProductInfo passes null to GetStandType.
		var standType = StandTypeHelper.GetStandType(product.ProductInfo?.ProxyLinkType);

		var gotStand = standType != StandType.Unknown;

		bool gotLGTVIntegrated = false;

		// Integration is only queried while the product is connected, so a disconnected product
		// counts as not integrated. Unlike CA33, connected speakers are never checked here.
		if (product.IsConnected)
			gotLGTVIntegrated = (await product.TvIntegration.GetIntegrationInfoAsync()).IsIntegrated;

		if (gotStand && gotLGTVIntegrated)
			return CA44WithStandAndLgScreenTiles;

		else if (gotStand)
			return CA44WithStandTiles;

		else if (gotLGTVIntegrated)
			return SoundbarWithLgScreenTiles;

		return null;
	}


	/// <summary>
	/// The parameter argument is ignored.
	/// </summary>
	private static async Task<bool> CheckIfSoundbarGotLgScreenAsync(IProduct product, object parameter)
		=> (await product.TvIntegration.GetIntegrationInfoAsync()).IsIntegrated;

	private static async Task<bool> CheckIfSoundbarIsStandaloneAsync(IProduct product, object parameter)
	{
		var speakers = await product.Output.GetConnectedSpeakersAsync(false);

		// Comparing with != true treats a null speaker list as standalone, the same as an empty
		// one.
		return speakers?.Any() != true;
	}

	/// <summary>
	/// This returns true only when every link in the chain is non-null and UseShapeImage is true.
	/// </summary>
	private static bool CheckIfEZ4HasShapeSetup(IProduct product, object parameter)
		=> product.ProductInfo?.DeviceCloudConfiguration?.ProductImages?.UseShapeImage == true;
}
