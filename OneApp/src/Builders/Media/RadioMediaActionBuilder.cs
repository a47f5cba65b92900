using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core;
using OneApp.Core.Enums.NetRadio;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Shared.Utils;
using OneApp.Strings;
using OneApp.Strings.Styles;
using OneApp.ViewModels.Sheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Builders.Media;

public class RadioMediaActionBuilder : MediaActionCollectionBuilderBase<AppRadio>
{

	private readonly ISheetManager _sheetManager;
	private readonly Lazy<INetRadioClient> _netRadioClient;
	private INetRadioClient NetRadioClient => _netRadioClient.Value;

	public RadioMediaActionBuilder(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, ISheetManager sheetManager, IDialogManager dialogManager, ITinyMessengerHub tinyMessengerHub, MediaContentRetriever mediaContentRetriever, Func<Task> closeDownSheetFunc, Lazy<INetRadioClient> netRadioClient)
		: base(appServices, appManagers, musicManager, dialogManager, tinyMessengerHub, mediaContentRetriever, closeDownSheetFunc)
	{
		_sheetManager = sheetManager;
		_netRadioClient = netRadioClient;
	}

	protected override List<CommandActionCellViewModel> BuildSpecificCells(AppRadio item)
	{
		var list = new List<CommandActionCellViewModel>
		{
			CreatePlayRadioNowCell(item),
		};

		if (NetRadioClient.FavouritesRadioItems.Any(f => f.Id == item.Id))
		{
			list.Add(CreateRemoveFromFavouritesCell(item));
		}
		else
		{
			list.Add(CreateAddToFavouritesCell(item));
		}

		if (AppManagers.ProductManager.SelectedProduct is { ProductType.Capabilities.TypeCapabilities.SupportsMozart: true })
		{
			// Assign to Favorite
			list.Add(CreateAssignToFavoriteCell(item));
		}

		return list;
	}


	#region Factory Methods

	private CommandActionCellViewModel CreateAddToFavouritesCell(AppRadio item)
	{
		return new CommandActionCellViewModel(FeatureResources.NetRadioItemAddToMyStations, new AsyncRelayCommand<AppRadio>(async content => await AddToFavourites(content)), default, ImageType.Heart, commandParameter: item);
	}


	private CommandActionCellViewModel CreateRemoveFromFavouritesCell(AppRadio item)
	{
		return new CommandActionCellViewModel(FeatureResources.NetRadioItemRemoveFromMyStations, new AsyncRelayCommand<AppRadio>(async content => await RemoveFromFavourites(content)), default, ImageType.HeartFull, commandParameter: item);
	}

	private CommandActionCellViewModel CreatePlayRadioNowCell(AppRadio item)
	{
		return new CommandActionCellViewModel(FeatureResources.QueueMenuPlayNow, new AsyncRelayCommand<AppRadio>(async radio => await PlayRadioNowAsync(radio)), default, ImageType.Play, commandParameter: item);
	}

	#endregion

	#region Specific Cell Methods

	private CommandActionCellViewModel CreateAssignToFavoriteCell(AppRadio item)
	{
		return new CommandActionCellViewModel(FeatureResources.NetRadioItemAssignToPreset, new AsyncRelayCommand<AppRadio>(async x => await ShowAssignPresetSheetAsync(x)), default, ImageType.Favorites, commandParameter: item);
	}

	private async Task PlayRadioNowAsync(AppRadio contentItem)
	{
		await CloseDownAfterOnActionAsync();
		if (AppManagers.ProductManager.SelectedProduct != null)
		{
			await MusicManager.ContentExecutor.PlayRadioNowAsync(contentItem);
		}
	}
	private async Task ShowAssignPresetSheetAsync(AppRadio appRadio)
	{
		await CloseDownAfterOnActionAsync();
		var product = AppManagers.ProductManager.SelectedProduct;
		if (product is not null)
		{
			var mozartPresets = await product.PresetManager.GetPresetsAsync();
			if (mozartPresets?.Any() != true)
			{
				_logger.Warn("Failed to retrieve Mozart presets for radio assignment sheet");
				AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.FailedToFetchMozartPresets, NotificationType.Error));
				return;
			}
			var presetSheet = new AssignFavoriteToSpeakerSheetModel(AppManagers, MusicManager, appRadio, appRadio.Title, null, mozartPresets);
			await _sheetManager.DisplayMediaAssignFavoriteToSpeakerSheetAsync(presetSheet);
		}
	}

	#endregion

	#region Utility Methods

	private async Task AddToFavourites(AppRadio radio)
	{
		await CloseDownAfterOnActionAsync();
		if (await NetRadioClient.AddFavoriteAsync(radio, 0))
		{
			AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NetRadioNotificationAddMyStations.SafeFormat(radio.Title), NotificationType.Success));
		}
		else
		{
			AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NetRadioNotificationFailedToAddToFavourites, NotificationType.Error));
		}
	}

	private async Task RemoveFromFavourites(AppRadio radio)
	{
		await CloseDownAfterOnActionAsync();
		if (await NetRadioClient.RemoveFavoriteAsync(radio))
		{
			AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NetRadioNotificationRemoveMyStations.SafeFormat(radio.Title), NotificationType.Success));
		}
		else
		{
			AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NetRadioNotificationFailedToRemoveFromFavourites, NotificationType.Error));
		}
	}

	#endregion

	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RadioMediaActionBuilder));
}
