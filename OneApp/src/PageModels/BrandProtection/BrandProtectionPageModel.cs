/*
 * Shows the brand-protection step of the product setup flow. When the view initializes, it reads
 * the product from the setup conductor's parameters and copies its info and brand-protection value
 * into bindable properties. It then shows an in-app notification and, for two specific values,
 * fills the error message. Two commands either advance the setup conductor or open the support
 * error-report page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.BrandProtection;

[ExcludeFromCodeCoverage]
public class BrandProtectionPageModel : SetupBindableViewModelBase
{
    /// <summary>
    /// Lazy wrappers mean each service is resolved only when the matching private property below is
    /// first read.
    /// </summary>
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<INavigationService> _navigationService;
    private BrandProtectionEnum? _brandProtection;
    private ProductInfo? _productInfo;
    /// <summary>
    /// Starts empty and stays empty unless initialization meets one of the two brand-protection
    /// cases handled in the switch.
    /// </summary>
    private string _errorMessage;

    public BrandProtectionPageModel(
        Lazy<INotificationManager> notificationManager, 
        Lazy<INavigationService> navigationService)
    {
        _navigationService = navigationService;
        _notificationManager = notificationManager;
        _errorMessage = string.Empty;

        NextCommand = new RelayCommand(Next);
        ContactSupportCommand = new RelayCommand(ContactSupport);
    }

    public BrandProtectionEnum? BrandProtection
    {
        get => _brandProtection;
        set => Set(ref _brandProtection, value);
    }
    
    public ProductInfo? ProductInfo
    {
        get => _productInfo;
        set => Set(ref _productInfo, value);
    }

    /// <summary>
    /// Joins the two resource strings with a single space between them.
    /// </summary>
    public string ContinueSetup => $"{FeatureResources.GeneralContinue} {FeatureResources.SetupProductFlowHeaderLabel}";
    
    public string ErrorMessage => _errorMessage;
    
    public RelayCommand NextCommand { get; set; }
    public RelayCommand ContactSupportCommand { get; set; }
    
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The product's ProductInfo is dereferenced with no null check, so the setup parameters
        // must already carry a product with info before this view initializes.
        IProduct product = SetupConductor.Parameters.Product;
        ProductInfo = product.ProductInfo;
        
        BrandProtection = product.ProductInfo.BrandProtection;
        
        // The notification is built and shown for every brand-protection value, including null,
        // before the switch runs.
        var info = new NotificationMessage(FeatureResources.ProblemDetectedContactSupport,
            NotificationType.InAppMessage);
        NotificationManager.ShowNotification(info);

        switch (BrandProtection)
        {
            // Any other value, or null, leaves the error message empty.
            case BrandProtectionEnum.LateTelveroAccount or BrandProtectionEnum.Warranty:
                _errorMessage = FeatureResources.ProblemDetectedContactSupport;
                break;
        }

        await base.OnViewInitializedAsync(parameters);
    }

    private void Next()
    {
        // The returned task is not awaited, so Next returns before the conductor finishes moving
        // on.
        SetupConductor.NextComponentAsync();
    }

    private void ContactSupport()
    {
        NavigationService.NavigateToSupportReportError();
    }
}
