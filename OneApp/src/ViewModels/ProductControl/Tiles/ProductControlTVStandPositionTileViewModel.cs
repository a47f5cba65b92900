/*
 * Shows the currently selected stand position of a TV stand and lets the user pick another one
 * from a sheet. The stand list and selected id are read from a Dratedex product's TvStand when the
 * tile loads and again each time the product leaves standby. The selectable cells are built once
 * and afterwards only have their selection updated. For one product type, standby events disable
 * the tile and suppress the base online/offline handling until a reload enables it again. Other
 * products never subscribe to standby, and non-Dratedex products stay disabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using OneApp.Application.Factories;
using OneApp.Dratedex.Models;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlTVStandPositionTileViewModel : ProductControlTileViewModel
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductControlTVStandTileViewModel");

	/// <summary>
	/// Last stand list read from the product; null until a load succeeds or when the product
	/// returned none.
	/// </summary>
	private List<StandItem> _standSetup;

	private bool _isStandby;

	/// <summary>
	/// Cells for the sheet, each carrying the stand id as its IdentificationObject. Filled only
	/// while empty, so a reload does not duplicate them.
	/// </summary>
	private readonly List<SelectableCellViewModel> _standList = new List<SelectableCellViewModel>();

	public ProductControlTVStandPositionTileViewModel(IProduct product, int columns)
		: base(product, columns)
	{
		Title = FeatureResources.ProductControlRemoteStand;
		FontImage = FontImageEnum.TVStand;
		// Stays disabled until LoadStandSetupAsync reads a non-null stand list.
		IsEnabled = false;
	}

	public override async void OnLoad()
	{
		base.OnLoad();
		if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.RalvinexVisionHarmony))
		{
			Product.Power.OnStandbyChanged += OnStandbyChanged;
		}
		await LoadStandSetupAsync();
	}

	public override void OnUnload()
	{
		if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.RalvinexVisionHarmony))
		{
			Product.Power.OnStandbyChanged -= OnStandbyChanged;
		}
		base.OnUnload();
	}

	public override void OnProductChangedToOnline()
	{
		// While standby is reported, the base online/offline handling is skipped so that it cannot
		// change the tile state left by OnStandbyChanged.
		if (!_isStandby)
		{
			base.OnProductChangedToOnline();
		}
	}

	public override void OnProductChangedToOffline()
	{
		if (!_isStandby)
		{
			base.OnProductChangedToOffline();
		}
	}

	public override async void OnTilePressed(Rect? originBounds = null)
	{
		base.OnTilePressed();
		if (_standList.Any())
		{
			HeroListSheetModel contentViewModel = new HeroListSheetModel(FeatureResources.ProductControlRemoteStand, null, null, new List<SelectableCellGroupViewModel>
			{
				new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_standList))
			});
			int value;
			// The selected cell's IdentificationObject is the stand id set in LoadStandSetupAsync.
			// A dismissed sheet gives null, and nothing is activated.
			object identificationObject = (await SheetManager.DisplayHeroListSheetAsync(contentViewModel))?.IdentificationObject;
			if (identificationObject is int standId)
			{
				value = standId;
				await ActivateStandPositionAsync(value);
			}
		}
	}

	private async Task LoadStandSetupAsync()
	{
		try
		{
			if (!(Product is DratedexProduct dratedexProduct))
			{
				return;
			}
			(List<StandItem>, int?) tuple = await dratedexProduct.TvStand.GetStandSetupAsync();
			(List<StandItem>, int?) standList = tuple;
			_standSetup = standList.Item1;
			if (_standSetup == null)
			{
				IsEnabled = false;
				return;
			}
			// If no stand id is returned (Item2 null), no item matches and the text falls back to
			// None.
			Value = _standSetup.FirstOrDefault((StandItem x) => x.Id == standList.Item2)?.FriendlyName ?? FeatureResources.GeneralNone;
			if (!_standList.Any())
			{
				// Manual_MoveTo entries are shown in neither the list nor the sheet. A cell starts
				// selected when its id equals the returned selected id.
				_standList.AddRange(tuple.Item1.Where((StandItem x) => x.ItemType != StandItemType.Manual_MoveTo).Select(delegate(StandItem x)
				{
					SelectableCellViewModel selectableCellViewModel = new SelectableCellViewModel(x.FriendlyName, null, null, x.Id);
					selectableCellViewModel.IsSelected = x.Id == standList.Item2;
					return selectableCellViewModel;
				}));
			}
			IsEnabled = true;
		}
		catch (Exception ex)
		{
			_logger.Warn($"Not able to load stand position info: {ex}");
			Value = FeatureResources.GeneralNone;
			IsEnabled = false;
		}
	}

	private async Task ActivateStandPositionAsync(int id)
	{
		if (!(Product is DratedexProduct dratedexProduct))
		{
			return;
		}
		List<StandItem> standItems = _standSetup;
		// With no loaded stand list, the device call is skipped and the error notification is
		// shown.
		bool result = standItems != null && await dratedexProduct.TvStand.SetSelectedStandAsync(id);
		if (result)
		{
			Value = standItems.FirstOrDefault((StandItem x) => x.Id == id)?.FriendlyName ?? FeatureResources.GeneralNone;
			_standList.ForEach(delegate(SelectableCellViewModel x)
			{
				// Exactly the cells whose id equals the activated id end up selected; all others
				// are cleared.
				x.IsSelected = x.IdentificationObject is int cellId && cellId == id;
			});
		}
		else
		{
			AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.ProductControlRemoteStandFailed, NotificationType.Error));
		}
	}

	private void OnStandbyChanged(object sender, bool isInStandby)
	{
		if (!isInStandby)
		{
			_isStandby = false;
			// Reloading runs in the background so that the event handler returns at once. The
			// reload re-enables the tile if it succeeds.
			BackgroundTask.RunNonBlocking(LoadStandSetupAsync());
		}
		else
		{
			_isStandby = true;
			IsEnabled = false;
		}
	}
}
