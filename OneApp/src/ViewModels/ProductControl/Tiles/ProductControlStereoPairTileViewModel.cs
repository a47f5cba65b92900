/*
 * Shows a stereo-pair tile whose text says whether the product is paired and lets the user open a
 * sheet to pair it or edit the pair. Pairing state comes from the product itself: a portable
 * product's own pairing object, or the pair flag in the product info for other products. The
 * shared pairing manager and the portable product's TrueWireless event both trigger a refresh
 * while the tile is loaded. Pressing the tile does something only for portable products: a paired
 * product opens an edit sheet, and an unpaired one opens a list of compatible products, where a
 * selection starts pairing through the helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Models.Stereo;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Utilities.Helpers;
using OneApp.Helpers.Product;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Managers.Firmware;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.Product.StereoPairing;
using OneApp.ViewModels.Sheet;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlStereoPairTileViewModel : ProductControlTileViewModel
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductControlStereoPairTileViewModel");

	private readonly IProduct _product;

	private readonly IStereoPairingManager _stereoPairing;

	private readonly ISheetManager _sheetManager;

	/// <summary>
	/// Built from the same pairing manager. It supplies the compatible-product list and starts
	/// pairing for the selected entry.
	/// </summary>
	private readonly PortableStereoPairHelper _portableStereoPairHelper;

	public ProductControlStereoPairTileViewModel(IProduct product, int columns)
		: base(product, columns)
	{
		_product = product;
		Title = FeatureResources.GeneralStereoPair;
		ProductImageType = global::OneApp.Core.Models.Images.ProductImageType.SpeakerBothWithAbstractBg;
		// This runs before the services below are resolved. That works because the update reads
		// only _product.
		UpdateValueAccordinglyToStereoPair();
		_stereoPairing = ServiceHelper.GetService<IStereoPairingManager>();
		_sheetManager = ServiceHelper.GetService<ISheetManager>();
		_portableStereoPairHelper = new PortableStereoPairHelper(AppManagers, AppServices, product, MessengerHub, _stereoPairing);
	}

	public override void OnProductChangedToOnline()
	{
		base.OnProductChangedToOnline();
		UpdateValueAccordinglyToStereoPair();
	}

	public override void OnLoad()
	{
		// Each handler added here is removed in OnUnload. An unmatched OnLoad would add the same
		// handler twice.
		_stereoPairing.OnPairingStateChanged += OnPairingStateChanged;
		if (_product is IPortableProduct portableProduct)
		{
			portableProduct.StereoPairing.TrueWirelessChanged += OnPortableProductPairStatusChanged;
		}
		base.OnLoad();
		UpdateValueAccordinglyToStereoPair();
	}

	public override void OnUnload()
	{
		_stereoPairing.OnPairingStateChanged -= OnPairingStateChanged;
		if (_product is IPortableProduct portableProduct)
		{
			portableProduct.StereoPairing.TrueWirelessChanged -= OnPortableProductPairStatusChanged;
		}
		base.OnUnload();
	}

	public override async void OnTilePressed(Microsoft.Maui.Graphics.Rect? originBounds = null)
	{
		base.OnTilePressed();
		string jabberId = _product.ProductInfo.JabberId;
		// Non-portable products get only the base press handling and no sheet.
		if (!(_product is IPortableProduct portableProduct))
		{
			return;
		}
		if (portableProduct.StereoPairing.IsPaired)
		{
			EditPortableStereoPairSheetViewModel contentViewModel = new EditPortableStereoPairSheetViewModel(FeatureResources.GeneralStereoPair, _product, _stereoPairing);
			await SheetManager.DisplayEditPortableStereoSheetAsync(contentViewModel);
		}
		else
		{
			await DisplayPairingSheet();
		}
	}

	private async Task DisplayPairingSheet()
	{
		List<PortableStereoProductViewModel> compatibleProducts = _portableStereoPairHelper.GetCompatibleProducts();
		List<RadioActionCellViewModel> cells = new List<RadioActionCellViewModel>();
		// Each compatible product becomes one radio cell keyed by its Uuid. ItemData keeps the
		// product view model so that the chosen cell can be mapped back to the product.
		foreach (PortableStereoProductViewModel item in compatibleProducts)
		{
			RadioActionCellViewModel radioActionCellViewModel = new RadioActionCellViewModel(item.Uuid, item.Name)
			{
				ProductInfo = item.Product.ProductInfo
			};
			radioActionCellViewModel.ItemData = item;
			RadioActionCellViewModel cell = radioActionCellViewModel;
			cells.Add(cell);
		}
		PortableStereoPairSheetModel contentViewModel = new PortableStereoPairSheetModel(global::OneApp.Core.Extensions.StringExtensions.SafeFormat(FeatureResources.SyrotecStereoPairingSearchingText, _product.ProductType.DisplayName), cells, _product.ProductInfo, FeatureResources.SyrotecStereoPairingPreconditionDescription, "");
		// A dismissed sheet returns null, which fails the type pattern and ends in the warning
		// branch, as does a cell without a product view model.
		if (await _sheetManager.DisplayHeroBaldwinStereoSheetAsync(contentViewModel) is RadioActionCellViewModel selectedCell && selectedCell.ItemData is PortableStereoProductViewModel selectedProduct)
		{
			await _portableStereoPairHelper.InitiatePairingAsync(selectedProduct);
		}
		else
		{
			_logger.Warn("No compatible selected product has been set");
		}
	}

	private void OnPortableProductPairStatusChanged(object sender, TrueWirelessRead args)
	{
		if (_product is IPortableProduct)
		{
			UpdateValueAccordinglyToStereoPair();
		}
	}

	private void UpdateValueAccordinglyToStereoPair()
	{
		bool isPaired = false;
		// For example, a portable product with StereoPairing.IsPaired true shows Connected,
		// whatever ProductInfo.IsInPair holds.
		isPaired = ((!(_product is IPortableProduct portableProduct)) ? _product.ProductInfo.IsInPair : portableProduct.StereoPairing.IsPaired);
		Value = (isPaired ? FeatureResources.GeneralStereoPairConnected : FeatureResources.GeneralStereoPairNotConnected);
		// Setting null first makes the next assignment differ from the stored value, so Set raises
		// a change for the image even when its type is the same.
		ProductImageType = null;
		ProductImageType = global::OneApp.Core.Models.Images.ProductImageType.SpeakerBothWithAbstractBg;
	}

	private void OnPairingStateChanged(object sender, StereoPairingStateEnum state)
	{
		// The tile is disabled only while pairing is in progress. Any other state turns it back
		// on, but only Active refreshes the text; other states keep the Pairing text.
		IsEnabled = state != StereoPairingStateEnum.InProgress;
		if (state == StereoPairingStateEnum.InProgress)
		{
			Value = FeatureResources.GeneralPairing;
		}
		if (state == StereoPairingStateEnum.Active)
		{
			UpdateValueAccordinglyToStereoPair();
		}
	}
}
