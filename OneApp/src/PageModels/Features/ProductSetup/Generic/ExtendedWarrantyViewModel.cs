/*
 * Shows the extended-warranty step of product setup. When the view initializes, it reads the
 * product from the setup conductor's parameters and puts that product's friendly name into the
 * body text. The primary footer button publishes an analytics message and then moves setup to the
 * next component. The secondary button opens the warranty terms in the browser. The messenger and
 * browser services are only resolved from their Lazy wrappers when a button first uses them.
 */
using System;
using global::OneApp.Application.Interfaces.Services.Browser;
using global::OneApp.Core.Constants;
using global::OneApp.Core.Extensions;
using global::OneApp.Core.Interfaces.Services;
using global::OneApp.Core.Managers;
using global::OneApp.Core.Models.Controls;
using global::OneApp.Core.Models.Images;
using global::OneApp.Core.Models.Messaging.Analytics;
using global::OneApp.Layouts.Archetypes;
using global::OneApp.Logging;
using global::OneApp.Strings;
using global::OneApp.Utilities.Threading;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class ExtendedWarrantyViewModel : ImageContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ExtendedWarrantyViewModel));
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IBrowserService> _browserService;

    #region Private properties

    private string _bodyText = string.Empty;

    #endregion
    
    #region Protected properties

    /// <summary>
    /// Reading through the Lazy wrapper means the hub is only created when PrimaryAction first
    /// publishes.
    /// </summary>
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    
    private IBrowserService BrowserService => _browserService.Value;
    
    #endregion Protected properties

    public string BodyText
    {
        get => _bodyText;
        private set => Set(ref _bodyText, value);
    }

    public ExtendedWarrantyViewModel(Lazy<ITinyMessengerHub> messengerHub, Lazy<IBrowserService> browserService)
    {
        _messengerHub = messengerHub;
        _browserService = browserService;
        
        PageTitle = FeatureResources.ExtendedWarrantyTitle;

        // Both commands are bound in the constructor, so the buttons exist before
        // OnViewInitializedAsync fills in the product data.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralUnderstood, new RelayCommand(PrimaryAction));
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralTerms, new RelayCommand(SecondaryAction));
    }

    #region ViewModelBase

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // ProductInfo has to be set before the body text is formatted, because the text takes the
        // product's FriendlyName.
        ProductInfo = SetupConductor.Parameters?.ProductInfo;
        ProductImageType = ProductImageType.ProductExtendedWarranty;
        BodyText = FeatureResources.ExtendedWarrantyExplanationLong.SafeFormat(ProductInfo.FriendlyName);
        
        return base.OnViewInitializedAsync(parameters);
    }

    #endregion ViewModelBase

    #region Callbacks

    private void PrimaryAction()
    {
        MessengerHub.Publish(new ExtendedWarrantyAnalyticsMessage());

        // RunNonBlocking lets the command return without waiting for the step change, and the
        // analytics message is published before navigation starts.
        BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync(null));
    }

    private async void SecondaryAction()
    {
        // The method is async void so it fits the parameterless Action that RelayCommand takes.
        await BrowserService.OpenUrlInBrowserAsync(LicenseConstants.ExtendedWarrantyURL);
    }

    #endregion Callbacks
}
