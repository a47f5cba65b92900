/*
 * Lets the user choose which products a remote will control. On initialisation it keeps the listed
 * products whose software is supported and that are not secondary, then splits them into an
 * enabled Available group for connected products and a disabled Offline group for the rest. A cell
 * starts checked when its friendly name is in the setup parameters' RemoteAttachedProducts. Next
 * reads the checked cells from both groups, rejects more than nine, asks for confirmation when
 * none are checked, and passes the chosen products to the setup conductor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Feature;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Core.Models.Messaging;

namespace OneApp.PageModels.Features.ProductSetup.Remote;

public class ZenithSetProductOnRemoteViewModel : FixedArchetypeModel
{
	private readonly IAppManagers        _appManagers;
	private readonly IAppServices        _appServices;

	/// <summary>
	/// Bound groups of checkbox cells, filled in OnViewInitializedAsync: Available first, then
	/// Offline.
	/// </summary>
	public ObservableCollection<GroupedActionCellsViewModel> ItemsGroups { get; } = new();
		
	public ZenithSetProductOnRemoteViewModel(IAppManagers appManagers, IAppServices appServices)
	{
		_appManagers = appManagers;
		_appServices = appServices;
		PageTitle = FeatureResources.SetupProductOnRemoteTitleLabel;
		BodyTextViewModel = new()
		{
			Text = FeatureResources.SetupProductOnRemoteBodyLabel
		};
		
		FooterViewModel.IsStatic = true;
		// The label is left empty here and set in OnViewInitializedAsync, once the setup start
		// type is known.
		FooterViewModel.UsePrimaryButton(string.Empty, new RelayCommand(Next));
	}
		
	public BodyTextViewModel BodyTextViewModel { get; }
		
	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// Friendly names of products already on the remote, used both to pre-check cells and to
		// order the Available group.
		List<string> alreadyAttachedProducts = SetupConductor.Parameters.RemoteAttachedProducts;
		
		// When the product list is null, candidates is null and no groups are added.
		var candidates = _appManagers.ProductList.Products
			?.Where(x => SupportedProductSoftware(x.ProductInfo, x.ProductType, x.ProductType.ProductSoftware) 
			             && !x.ProductInfo.IsSecondary);
			
		if (candidates is not null)
		{
			var listOnline = new List<CheckboxActionCellViewModel>();
			var listOffline = new List<CheckboxActionCellViewModel>();
			foreach (var candidate in candidates)
			{
				// IdentificationObject keeps the product itself, so Next can read it back from a
				// checked cell.
				var actionCell = new CheckboxActionCellViewModel(candidate.FriendlyName) 
				{
					Value = alreadyAttachedProducts?.Contains(candidate.FriendlyName) ?? false,
					IdentificationObject = candidate,
					IsEnabled = candidate.IsConnected,
					ProductInfo = candidate.ProductInfo,
					ProductImageType = candidate.ProductInfo.IsInPair ? ProductImageType.isInEarPair : ProductImageType.Default
				};
                
				if(candidate.IsConnected)
				{
					listOnline.Add(actionCell);
				}
				else
				{
					listOffline.Add(actionCell);
				}
			}

			// Names missing from the attached list get index -1 and come first. With attached
			// ["B","A"] and online A, B, C, the keys are 1, 0, -1, giving C, B, A. The Offline
			// group keeps the product list's order.
			listOnline = listOnline.OrderBy(actionCell => alreadyAttachedProducts?.IndexOf(actionCell.ProductInfo?.FriendlyName)).ToList();
            
			// The Available group is added first, so connected products are listed above offline ones.
			ItemsGroups.Add(new(FeatureResources.GeneralAvailable, listOnline));
			ItemsGroups.Add(new(FeatureResources.GeneralOffline, listOffline));
		}

		FooterViewModel.Primary.Text = SetupConductor.Parameters.StartType == SetupStartType.Reconfigure 
			? FeatureResources.GeneralSave 
			: FeatureResources.GeneralNext;
			
		return base.OnViewInitializedAsync(parameters);
	}
		
	private async void Next()
	{
		// Offline cells are disabled but may be pre-checked, so checked items are read from every group.
		IEnumerable<ActionCellBaseViewModel> selected  = ItemsGroups.SelectMany(g => g).Where(x => x is CheckboxActionCellViewModel { Value: true } );
		
		// Ten or more checked products show an info notification, and the user stays on the page.
		if (selected.Count() > 9)
		{
			_appManagers.NotificationManager.ShowNotification(new(FeatureResources.ProductSetupRemotsolleDexsLimit,
				NotificationType.Info));
			return;
		}
		
		// Each checked cell maps back to the IProduct stored in its IdentificationObject.
		List<IProduct> selectedProducts = selected.Select(s => (s as CheckboxActionCellViewModel)?.IdentificationObject as IProduct).ToList();
		
		// An empty selection needs explicit confirmation; Cancel keeps the user on the page.
		if(selectedProducts?.Any() == false)
		{
			if (!await _appServices.Dialog.ShowPromptAsync(FeatureResources.SetupProductOnRemoteWarningLabel,
					FeatureResources.DialogContinuePromptTitle,  FeatureResources.GeneralContinue, FeatureResources.GeneralCancel))
				return;
		}

		// The parameter can carry an empty list when the user confirmed continuing without any
		// product.
		SelectedRemoteCandidateParameter param = TaskParams.CreateSelectedCandidateParamter(selectedProducts);
		await SetupConductor.NextComponentAsync(param);
	}
		
	private bool SupportedProductSoftware(ProductInfo productInfo,ProductType productType, ProductSoftware productSoftware)
	{
		// The Alpha, Zeus and the other listed software families always qualify, the Halo family
		// depends on the Halo feature check for that product, and any other software is excluded.
		return productSoftware switch
		{
			ProductSoftware.Alpha or ProductSoftware.Novatron or ProductSoftware.SummitOpenBag 
				or ProductSoftware.AlphaRemote or ProductSoftware.ZeusCore or ProductSoftware.ZeusBackend 
				or ProductSoftware.ZeusCustomerInterface or ProductSoftware.Emulator or ProductSoftware.Android => true,
			ProductSoftware.Halo or ProductSoftware.HaloCore or ProductSoftware.HaloCoreOpenBag =>  ProductFeatures.ProductHasHaloSupport.IsEnabled(productInfo, productType),
			_ => false,
		};
	}
}
