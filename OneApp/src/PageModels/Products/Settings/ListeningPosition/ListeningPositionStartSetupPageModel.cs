/*
 * Shows the intro page for creating a listening position and offers either a microphone-assisted
 * or a manual setup, depending on the product's capabilities. The product is looked up by the
 * jabber id passed in the navigation parameters. The footer buttons are wired to commands that
 * hand the product to the setup initializer. The initializer is resolved lazily, so it is only
 * created when the user presses one of the buttons.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition;

/// <summary>
/// ViewModel for setting up a product instead its intended Listening Position.
/// </summary>
public class ListeningPositionStartSetupPageModel : ImageTextArchetypeViewModel
{
    #region Properties
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;
    
    public override bool TopContentHasSideMargins => false;

    public const string JabberIdParameterKey = "JabberIdParameterKey";
    #endregion Properties

    #region Fields

    private readonly IAppManagers _appManagers;
    private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;

    private IProduct _product = null!;
    
    private string _jabberId = null!;

    #endregion Fields

    public ListeningPositionStartSetupPageModel(IAppManagers appManagers,
        Lazy<IProductSetupInitializer> productSetupInitializer)
    {
        FooterViewModel.UseContainer = true;
        _appManagers = appManagers;
        _productSetupInitializer = productSetupInitializer;
    }

    #region Archetype Overriden Methods
    
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The jabber id key is required, because the dictionary indexer throws if it is missing. A
        // product that does not resolve is treated like one without microphone support, because
        // the capability checks use null-conditional access.
        _jabberId = parameters[JabberIdParameterKey];
        _product = _appManagers.ProductList.ResolveByJabberId(_jabberId)!;

        // With microphone support, the microphone option is the hero button and manual setup
        // becomes the secondary one; otherwise manual setup is the only button and takes the hero
        // slot.
        if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsListeningPositionMicrophone is true)
        {
            FooterViewModel.UseSecondaryButton(FeatureResources.DoItManually, new RelayCommand(StartManualSetup));
            FooterViewModel.UseHeroButton(FeatureResources.UseMicrophone, new RelayCommand(StartSetup));
        }
        else
        {
            FooterViewModel.UseHeroButton(FeatureResources.DoItManually, new RelayCommand(StartManualSetup));
        }
        
        ImageAspect = ImageAspect.Tall;
        
        ExternalSpeakerAssetName = "ListeningPositionIntro";
        
        PageTitle = FeatureResources.ListeningPositionCreateYourListeningPosition;
        FormattedText = new FormattedText(FeatureResources.ListeningPositionCreateYourListeningPositionDescription);

        // The extra meta description appears only for microphone-capable products, matching the
        // button choice above.
        if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsListeningPositionMicrophone is true)
        {
            FormattedMetaText =
                new FormattedText(FeatureResources.ListeningPositionCreateYourListeningPositionDescriptionMeta);
        }
        
        return base.OnViewInitializedAsync(parameters);
    }

    #endregion Archetype Overriden Methods

    private void StartSetup()
    {
        // Starts the microphone flow without awaiting it, so the command returns as soon as the
        // call begins; SetupStartType.Main is passed in both flows.
        _productSetupInitializer.Value.InitializeListeningPositionSetupAsync(_product, SetupStartType.Main);
    }
    
    private void StartManualSetup()
    {
        _productSetupInitializer.Value.InitializeManualListeningPositionSetupAsync(_product, SetupStartType.Main);
    }
}
