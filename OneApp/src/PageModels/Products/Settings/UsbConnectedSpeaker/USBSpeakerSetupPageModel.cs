/*
 * Turns USB speakers attached to a product into linked secondaries. Page parameters supply the
 * product's jabber id, a JSON array of selected speaker ids and a speaker type display name. Setup
 * reads the active speaker group and then its raw form, and clears the product's USB linked
 * products both locally and in the repository. Selected speakers are linked and given Left or
 * Right, and all others become Main. The group is written back, the product cache pushed and the
 * product image set. Navigation goes back whether or not the product or group was found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers.Product;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.UsbConnectedSpeaker;

public class USBSpeakerSetupPageModel : ImageTextArchetypeViewModel
{
	public const string JabberIdKey = "JabberIdKey";

	public const string SpeakerIdsKey = "SpeakerIdsKey";

	public const string USBSpeakerTypeKey = "USBSpeakerTypeKey";

	private readonly IAppManagers _appManagers;

	private readonly IAppServices _appServices;

	private readonly IRepository _repository;

	private IProduct _product;

	private IEnumerable<string> _speakerIds;

	private string _usbSpeakerType;

	public USBSpeakerSetupPageModel(IAppManagers appManagers, IAppServices appServices, IRepository repository)
	{
		_appManagers = appManagers;
		_appServices = appServices;
		_repository = repository;
		FormattedText = new FormattedText(FeatureResources.USBSpeakerSetupDescription);
		FooterViewModel.IsStatic = true;
		FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSetUp, new RelayCommand(SetupUSBSpeakers));
	}

	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// All three parameters are indexed directly, so a missing key throws.
		_product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdKey]);
		_speakerIds = JsonSerializer.Deserialize<IEnumerable<string>>(parameters[SpeakerIdsKey]);
		_usbSpeakerType = parameters[USBSpeakerTypeKey];
		// The product type is matched by display name and is null when no type carries that name.
		ProductType = ProductTypeFactory.GetAll().FirstOrDefault((ProductType x) => x.DisplayName == _usbSpeakerType);
		ProductImageType = ProductImageType.UsbSpeaker;
		PageTitle = FeatureResources.GeneralSetUp + " " + _usbSpeakerType;
		return base.OnViewInitializedAsync(parameters);
	}

	private async void SetupUSBSpeakers()
	{
		if (_product != null)
		{
			SpeakerGroupInfo speakerGroupInfo = await _product.SpeakerGroup.GetActiveSpeakerGroupAsync();
			if (speakerGroupInfo != null)
			{
				string speakerGroupId = speakerGroupInfo?.Id?.ToString();
				// When the group id is null, an empty string is passed.
				SpeakerGroup speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId ?? string.Empty);
				if (speakerGroup != null)
				{
					// The local list is replaced just before the repository clear, so both start
					// empty. SetupSecondaryAsync adds each new link to this list.
					_product.ProductInfo.LinkedProducts = new List<LinkedProductInfo>();
					OutputType usbOutputType = OutputType.SpeakerUsb;
					await _repository.RemoveAllLinkedProductsAsync(_product.ProductInfo.Serial, usbOutputType);
					foreach (SpeakerItem speaker in speakerGroup.Items)
					{
						IEnumerable<string> speakerIds = _speakerIds;
						// When _speakerIds is null, every speaker falls to Main.
						if (speakerIds?.Contains(speaker.Id) ?? false)
						{
							await SetupSecondaryAsync(_product, speaker);
						}
						else
						{
							speaker.Role = SpeakerGroupMemberRole.Main;
						}
					}
					// Role changes were made on the group's items in place, so one write sends
					// them all.
					await _product.SpeakerGroup.SetRawSpeakerGroupAsync(speakerGroup);
					await _appManagers.Account.PushProductCacheAsync();
					if (!string.IsNullOrEmpty(_usbSpeakerType))
					{
						await ProductImageHelper.SetExternalProductImageAsync(_product, _usbSpeakerType, _usbSpeakerType, _repository);
					}
				}
			}
		}
		_appServices.Navigation.GoBack();
	}

	private async Task SetupSecondaryAsync(IProduct primaryProduct, SpeakerItem speaker)
	{
		// The id is split on underscores. A third segment of 8 or more characters is matched
		// against product serials, and the last segment picks the side. For example,
		// "x_y_12345678_0" gives a link to serial 12345678 and Left. Any last segment other than
		// "0", including null, gives Right.
		string[] speakerIdParts = speaker?.Id?.Split("_");
		if (speakerIdParts?[2]?.Length >= 8)
		{
			IProduct secondaryProduct = _appManagers.ProductList.Products.FirstOrDefault((IProduct x) => x.ProductInfo.Serial == speakerIdParts[2]);
			if (secondaryProduct != null)
			{
				// The secondary is hidden from the app list, both in its in-memory info and in the
				// repository.
				DeviceCloudConfiguration deviceCloudConfiguration = secondaryProduct.ProductInfo.GetDeviceCloudConfigurationOrDefault();
				deviceCloudConfiguration.HideInAppList = true;
				secondaryProduct.ProductInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
				await _repository.UpdateDeviceSetupAsync(secondaryProduct.ProductInfo.Serial, deviceCloudConfiguration);
				LinkedProductInfo info = CreateLinkedInfo(secondaryProduct);
				primaryProduct.ProductInfo.LinkedProducts.Add(info);
				await _repository.AddLinkedProductAsync(primaryProduct.ProductInfo.Serial, info);
			}
		}
		string sidePart = speakerIdParts?.LastOrDefault();
		speaker.Role = ((sidePart == "0") ? SpeakerGroupMemberRole.Left : SpeakerGroupMemberRole.Right);
	}

	/// <summary>
	/// Marks the link as USB and records the product type's first type number.
	/// </summary>
	private LinkedProductInfo CreateLinkedInfo(IProduct product)
	{
		return new LinkedProductInfo
		{
			SerialNumber = product.ProductInfo.Serial,
			ConnectionType = OutputType.SpeakerUsb.ToString(),
			TypeNumber = product.ProductType.FirstTypeNumber
		};
	}
}
