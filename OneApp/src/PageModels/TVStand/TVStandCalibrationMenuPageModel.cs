/*
 * A settings menu for a stand's calibration, opened with the product's JabberId as a navigation
 * parameter. It lists two actions. Rotation limits starts a rotation calibration setup through the
 * product setup initializer. Standby position goes to the floor-stand standby page, or to the TV
 * standby info page for any other stand type. On init it asks the stand whether it is calibrated
 * and shows the answer as the rotation entry's info value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal class TVStandCalibrationMenuPageModel : ListArchetypeViewModel
{
    public const string JabberIdKey = "JabberIdKey";
    private readonly IProductList _productList;
    private readonly System.Lazy<INavigationService> _navigationService;
    /// <summary>
    /// Navigation and the setup initializer are Lazy, so each is resolved only the first time an
    /// action uses it.
    /// </summary>
    private readonly System.Lazy<IProductSetupInitializer> _productSetupInitializer;

    private IProduct? _product;
    private CommandActionCellViewModel _rotationLimitAction;
    private CommandActionCellViewModel _standbyPositionAction;

    public TVStandCalibrationMenuPageModel(
        IProductList productList,
        Lazy<INavigationService> navigationService,
        Lazy<IProductSetupInitializer> productSetupInitializer)
    {
        _productList = productList;
        _navigationService = navigationService;
        _productSetupInitializer = productSetupInitializer;

        _rotationLimitAction = new CommandActionCellViewModel(
            FeatureResources.GeneralRotationLimits,
            new RelayCommand(StartRecalibrationTask),
            ImageType.ArrowRight);

        _standbyPositionAction = new CommandActionCellViewModel(
            FeatureResources.GeneralStandbyPosition,
            new RelayCommand(NavigateToStandbyPosition),
            ImageType.ArrowRight);

        // The order of adding sets the list order: rotation limits first, standby position second.
        ActionList.Add(_rotationLimitAction);
        ActionList.Add(_standbyPositionAction);

        PageTitle = FeatureResources.GeneralCalibrateStand;
    }

    protected override async System.Threading.Tasks.Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // An unknown JabberId leaves _product null. The calibration status is then never queried
        // and the info value stays unset. A missing key throws from the indexer.
        _product = _productList.ResolveByJabberId(parameters[JabberIdKey]);

        if (_product != null)
        {
            bool isCalibrated = await _product.TvStand.IsStandCalibratedAsync(false);

            _rotationLimitAction.InfoValue = isCalibrated ? FeatureResources.GeneralCalibrated : FeatureResources.GeneralCalibratedNot;
        }

        await base.OnViewInitializedAsync(parameters);
    }

    private async void StartRecalibrationTask()
    {
        // Passes _product as it is, which may be null if the JabberId did not resolve.
        await _productSetupInitializer.Value.InitializeStandRotationCalibrationSetupFromSettingsAsync(_product);
    }

    private void NavigateToStandbyPosition()
    {
        // When _product is null, the null-conditionals pass null both to the stand-type check and
        // to whichever navigation call runs.
        if (StandTypeHelper.IsFloorStand(_product?.ProductInfo.ProxyLinkType))
        {
            _navigationService.Value.NavigateTVStandStandbyPosition(_product?.ProductInfo.JabberId);
        }
        else
        {
            _navigationService.Value.NavigateTVInfoAboutStandby(_product?.ProductInfo.JabberId);
        }
    }
}
