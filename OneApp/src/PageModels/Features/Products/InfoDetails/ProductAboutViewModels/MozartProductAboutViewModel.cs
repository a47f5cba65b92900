/*
 * Builds the product "about" screen: a body text saying whether the product is registered to the
 * user, then grouped lists of product, network and hardware details, and finally the reloved
 * information handled by the base class. LoadProductInfoAsync runs these steps inside a page
 * loading scope. SetUpProductInfoAsync first fetches device, network, microphone, stand and
 * software-update data at the same time and stores them in private fields. The Add methods then
 * read those fields to build cells and append one group each to GroupedList. If the product is
 * offline or any fetch fails, the fields are not updated and cells built from them show null
 * values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Network;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Helpers;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;

using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;

internal class MozartProductAboutViewModel : ProductAboutViewModel
{
    /// <summary>
    /// These four fields are written only by SetUpProductInfoAsync after all its fetches succeed,
    /// and read by the cell builders. They are null until the first successful fetch.
    /// </summary>
    private DeviceInfoClass? _deviceInfo;
    private NetworkSettings? _networkInfo;
    private RoomCompensationMicrophoneInfo? _micInfo;
    private StandInfo? _standInfo;

    public MozartProductAboutViewModel(
        IAppManagers appManagers,
        IRepository repository,
        IAppServices appServices,
        ISheetManager sheetManager,
        IRelovedManager relovedManager)
        : base(appManagers, repository, appServices, sheetManager, relovedManager)
    {
        // Caption archetype plus an empty grouped list; the groups are appended later by
        // LoadProductInfoAsync.
        ListArchetypeType = ListArchetypeTypesEnum.Caption;
        GroupedList = [];
    }

    protected override async Task LoadProductInfoAsync(IProduct selectedProduct)
    {
        // Only DeviceRelation.Owned gets the "registered" text; every other relation value falls
        // to the "not registered" text.
        BodyText = selectedProduct.ProductInfo.Relation == DeviceRelation.Owned
            ? FeatureResources.ProductRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName)
            : FeatureResources.ProductNotRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName);

        // The using block disposes the loading scope when the block exits, also when one of the
        // awaited steps throws.
        using (PageLoader.CreateLoadingScope())
        {
            // Order matters here: the fetch must finish before the cell builders run, because they
            // read the fields it sets. Groups therefore appear as product, network, hardware, in
            // the order they are appended.
            await SetUpProductInfoAsync(selectedProduct);
            await AddProductInfoCellsAsync(selectedProduct);

            await Task.Delay(150);

            AddNetworkInfoCells();
            AddHardwareInfoCells();
            await AddRelovedInformationAsync();
        }
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // The grouped list is cleared before the base unload runs.
        GroupedList.Clear();
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Builds the hardware cells by inserting at index 1 and then appending. With both versions
    /// present the list becomes hardware revision, FEP, touch, stand type, because FEP is inserted
    /// at index 1 after touch. Stand version and serial follow when present, and the microphone
    /// cell is always last.
    /// </summary>
    private void AddHardwareInfoCells()
    {
        List<ActionCellBaseViewModel> hardwareInfoItems =
        [
            new InfoActionCellViewModel(FeatureResources.ProductInfoHardwareRev, null, null, null,
                infoValue: _deviceInfo?.HardwareRevision),

            new InfoActionCellViewModel(FeatureResources.ProductStandType, null, null, null,
                infoValue: _standInfo?.StandType.ToString())
        ];
        // Touch and FEP versions are skipped when null or empty. The stand checks below skip only
        // null, so an empty stand value still gets a cell.
        if (!string.IsNullOrEmpty(_deviceInfo?.TouchVersion))
        {
            hardwareInfoItems.Insert(1, new InfoActionCellViewModel(FeatureResources.ProductInfoTouchVersion, null, null, null,
                infoValue: _deviceInfo.TouchVersion));
        }

        if (!string.IsNullOrEmpty(_deviceInfo?.FepVersion))
        {
            hardwareInfoItems.Insert(1, new InfoActionCellViewModel(FeatureResources.ProductInfoFepVersion, null, null, null,
                infoValue: _deviceInfo.FepVersion));
        }

        if (_standInfo?.Version is not null)
        {
            hardwareInfoItems.Add(new InfoActionCellViewModel(FeatureResources.ProductStandVersion, null, null, null,
                infoValue: _standInfo.Version));
        }

        if (_standInfo?.SerialNumber is not null)
        {
            hardwareInfoItems.Add(new InfoActionCellViewModel(FeatureResources.ProductStandSerialNumber, null, null, null,
                infoValue: _standInfo.SerialNumber));
        }
        // Shows null when no microphone info was fetched, Off when any microphone is off,
        // otherwise On.
        hardwareInfoItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoMicrophoneState, null, null, null,
                infoValue: _micInfo != null ? _micInfo.AnyMicrophonesOff ? FeatureResources.GeneralOff : FeatureResources.GeneralOn : null));

        GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.HardwareInfoLabel,
            hardwareInfoItems));
    }

    /// <summary>
    /// All seven network cells are always added, whether or not data was fetched; missing data
    /// simply leaves the value null.
    /// </summary>
    private void AddNetworkInfoCells()
    {
        List<ActionCellBaseViewModel> networkInfoItems =
        [
            new InfoActionCellViewModel(FeatureResources.ProductInfoIpAddress, null, null, null,
                infoValue: _networkInfo?.IpAddress),
            new InfoActionCellViewModel(FeatureResources.ProductInfoWifiState, null, null, null,
                infoValue: _networkInfo?.WifiStatus.ToFeatureResource()),
            new InfoActionCellViewModel(FeatureResources.ProductInfoConnectionQuality, null, null, null,
                infoValue: _networkInfo?.WifiQuality),
            new InfoActionCellViewModel(FeatureResources.ProductnfoWifiMacAddress, null, null, null,
                infoValue: _deviceInfo?.WifiMacAddress),
            new InfoActionCellViewModel(FeatureResources.ProductInfoWifiCountryCode, null, null, null,
                infoValue: _deviceInfo?.WifiCountryCode),
            new InfoActionCellViewModel(FeatureResources.ProductInfoEthernetStatus, null, null, null,
                infoValue: _networkInfo?.EthernetStatus.ToFeatureResource()),
            new InfoActionCellViewModel(FeatureResources.ProductInfoEthernetMacAddress, null, null, null,
                infoValue: _deviceInfo?.EthernetMacAddress)
        ];
        GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.NetworkInfoLabel,
            networkInfoItems));
    }

    /// <summary>
    /// The product cells sit in a group with an empty header and empty footer. That group is then
    /// passed as the item list of an outer group carrying the section header label.
    /// </summary>
    private async Task AddProductInfoCellsAsync(IProduct selectedProduct)
    {
        GroupObservableCollection<ActionCellBaseViewModel, SectionFooterViewModel> productInfoGroupItems =
            new(string.Empty, new SectionFooterViewModel(string.Empty))
        {
            new InfoActionCellViewModel(
                FeatureResources.ProductInfoProductTypeName,
                null,
                null,
                null,
                infoValue: _deviceInfo?.ProductName ?? selectedProduct.ProductInfo.ProductType),

            new InfoActionCellViewModel(
                FeatureResources.ProductInfoNameLabel,
                null,
                null,
                null,
                infoValue: selectedProduct.ProductInfo.FriendlyName),

            new InfoActionCellViewModel(
                FeatureResources.ProductInfoSoftwareLabel,
                null,
                null,
                null,
                infoValue: VersionHelper.ProductSoftwareVersion(selectedProduct.ProductInfo.SoftwareVersion)),

            new InfoActionCellViewModel(
                FeatureResources.ProductInfoSerialNumber,
                null,
                null,
                null,
                infoValue: selectedProduct.ProductInfo.Serial),

            new InfoActionCellViewModel(
                FeatureResources.ProductInfoProductTypeNumber,
                null,
                null,
                null,
                infoValue: selectedProduct.ProductInfo.TypeNumber),

            new InfoActionCellViewModel(
                FeatureResources.ProductInfoItemNumber,
                null,
                null,
                null,
                infoValue: selectedProduct.ProductInfo.ItemNumber)
        };

        // The status cell is added only when DetermineIxnerenStatus returns a non-null cell.
        if (await DetermineIxnerenStatus() is { } bcBase)
        {
            productInfoGroupItems.Add(bcBase);
        }

        GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.ProductInformationControlLabelHeader,
            productInfoGroupItems));
    }

    /// <summary>
    /// Returns at once for a disconnected product, leaving the fields untouched.
    /// </summary>
    private async Task SetUpProductInfoAsync(IProduct selectedProduct)
    {
        if (!selectedProduct.IsConnected)
            return;


        // All five requests are started before any is awaited, so they run concurrently.
        Task<FullSoftwareUpdateInfo?> softwareVersionTask = selectedProduct.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync();

        Task<DeviceInfoClass> infoTask = selectedProduct.DeviceInfo.GetDeviceInfoAsync();
        Task<NetworkSettings> networkInfoTask = selectedProduct.Network.GetNetworkSettingsAsync();
        Task<RoomCompensationMicrophoneInfo> micStateTask = selectedProduct.RoomCompensation.GetMicrophoneInfoAsync();
        Task<StandInfo> standInfoTask = selectedProduct.TvStand.GetStandInfoAsync();
        try
        {
            // An exception from any task drops every result: no field is assigned and the software
            // version is not updated.
            await Task.WhenAll(infoTask, networkInfoTask, micStateTask, softwareVersionTask, standInfoTask);
        }
        catch (Exception)
        {
            return;
        }

        // Reading Result is non-blocking here because WhenAll has completed without an exception.
        _deviceInfo = infoTask.Result;
        _networkInfo = networkInfoTask.Result;
        _micInfo = micStateTask.Result;
        _standInfo = standInfoTask.Result;

        // A non-null update info overwrites the stored software version and registers it for
        // synchronization. This runs before AddProductInfoCellsAsync, so the software cell shows
        // the version reported by the update check.
        if (softwareVersionTask.Result is not null)
        {
            selectedProduct.ProductInfo.SoftwareVersion = softwareVersionTask.Result.CurrentVersion.ToString();
            selectedProduct.ProductInfo.RegisterForSynchronization();
        }
    }
}
