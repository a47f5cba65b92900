/*
 * Runs the welcome step of a connected-speakers setup flow. On load it takes the product from the
 * shared SetupConductor parameters and picks the description text. The footer's continue button
 * moves the conductor to the next component, and the secondary button opens a list sheet of
 * supported speaker names taken from the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Documents;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.ConnectedSpeakers;

internal class ConnectedSpeakersWelcomePageModel : ImageTextArchetypeViewModel
{
    #region Constructor And Private Properties

    private readonly ISheetManager _sheetManager;
    private readonly IFeatureFlagManager _featureFlagManager;
    private IProduct? _product;
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.CancelAndBack;

    public ConnectedSpeakersWelcomePageModel(ISheetManager sheetManager, IFeatureFlagManager featureFlagManager)
    {
        _sheetManager = sheetManager;
        _featureFlagManager = featureFlagManager;

        FooterViewModel.UseHeroButton(FeatureResources.GeneralContinue, new RelayCommand(Next));
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSupportedSpeakers, new RelayCommand(OpenSupportedSpeakerSheet));

        PageTitle = FeatureResources.GeneralConnectSpeakers;
        ProductImageType = ProductImageType.CA44_Baskerville;
    }

    #endregion

    #region Pre Setup

    public IProduct? Product
    {
        get => _product;
        private set => Set(ref _product, value);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Product is read from the conductor's parameters and dereferenced on the next line
        // without a null check, so load expects the earlier setup to have set it.
        Product = SetupConductor.Parameters.Product;
        ProductType = Product.ProductType;

        // Because && binds tighter than ||, the DPL text is chosen for a CA44 on software 4.1 or
        // later, or for any product in an internal or debug build, or when the flag is on. For
        // example, a CA44 on 4.0 in a release build with the flag off gets the plain text.
        string ca44ConnectSpeakerDescription = Product.ProductType.Equals(ProductTypeFactory.AllProducts.CA44) && Product.ProductInfo.ProductSoftwareVersion() >= new Version(4, 1) || StaticBuildTypeManager.IsInternalOrDebug || _featureFlagManager.DigitalPowerLinkEnabled(EvaluationContext.WithoutProductContext)
            ? FeatureResources.ProductConnectSpeakersWithDPLDescription
            : FeatureResources.ProductConnectSpeakersDescription;

        // The CA44 choice above is only used for CA44 products. Every other product gets the
        // PowerLink text, formatted with its display name and 2.
        var descriptionText = _product?.ProductType == ProductTypeFactory.AllProducts.CA44
            ? ca44ConnectSpeakerDescription
            : FeatureResources.ProductConnectSpeakersPowerLinkDescription.SafeFormat(_product?.ProductType.DisplayName, 2);
        FormattedText = new FormattedText(descriptionText);
        return base.OnDerivedLoadAsync();
    }
    #endregion

    private void Next()
    {
        SetupConductor.NextComponentAsync();
    }

    private void OpenSupportedSpeakerSheet()
    {
        var speakerList = new List<ActionCellBaseViewModel>();
        // Each supported product string becomes one cell, used both as its first constructor
        // argument and as ExternalSpeakerAsString, so the sheet lists them in the parameters'
        // order.
        SetupConductor.Parameters.ConnectedSpeakersParameters.AllSupportedProducts.ForEach(productString =>
        {
            var speakerModel = new CommandActionCellViewModel(productString, null)
            {
                ExternalSpeakerAsString = productString
            };
            speakerList.Add(speakerModel);
        });
        var sheetModel = new ListSheetModel(FeatureResources.GeneralSupportedSpeakers, null, speakerList, null);

        _sheetManager.DisplayListSheetAsync(sheetModel);
    }
}
