/*
 * Page where a developer enters a software version and starts installing it on one product.
 * OnViewInitializedAsync resolves the product from the jabber id passed under ParameterKey. The
 * footer's Install patch button runs Update, which hands the product and the typed version to the
 * setup initializer's downgrade routine. If the product is missing or the version is empty, it
 * shows an error and navigates back instead.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Products.Settings.Developer;

public class ProductPatchUpdateViewModel : ContentArchetypeViewModel
{
    public const string ParameterKey = "ParameterKey";


    private readonly IAppServices _appServices;
    private readonly IProductSetupInitializer _setupInitializer;
    private readonly IProductList _productList;

    private readonly string _baldwinTitle = "Baldwin Software";
    private FormFieldViewModel _softwareVersionEntry;

    private IProduct _product;


    public ProductPatchUpdateViewModel(IAppServices appServices, IProductSetupInitializer setupInitializer, IProductList productList)
    {
        PageTitle = _baldwinTitle;
        _appServices = appServices;
        _setupInitializer = setupInitializer;
        _productList = productList;

        _softwareVersionEntry = new FormFieldViewModel(new EntryInputViewModel { Placeholder = _baldwinTitle });
        _softwareVersionEntry.Title = "Software version to install";
        // Update runs from this primary footer button, so the page has no other way to start the
        // install.
        FooterViewModel.UsePrimaryButton("Install patch", new RelayCommand(Update));
        FooterViewModel.IsStatic = true;
    }

    public string HeaderText => "Write the software version you wish to install on your Baldwin headset";
    public FormFieldViewModel SoftwareVersionEntry
    {
        get => _softwareVersionEntry;
        set => Set(ref _softwareVersionEntry, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The dictionary indexer throws KeyNotFoundException when the key is absent, so callers
        // must always pass ParameterKey, even with an empty value.
        string jabberId = parameters[ParameterKey];

        if (!string.IsNullOrEmpty(jabberId))
        {
            // An empty id, or one that resolves to nothing, leaves _product null, and Update then
            // reports an error instead of installing.
            _product = _productList.ResolveByJabberId(jabberId);
        }

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Because this is async void, the command returns at the await, and an exception from the
    /// install call is not handed back to the caller.
    /// </summary>
    private async void Update()
    {
        if (_product is not null && !string.IsNullOrEmpty(SoftwareVersionEntry.Value))
        {
            await _setupInitializer.InitializeSoftwareDowngradeAsync(_product, SoftwareVersionEntry.Value);
        }
        else
        {
            _appServices.Notification.ShowNotification(new Core.Models.Messaging.NotificationMessage("Product is not connected or software version is empty", Core.Models.Messaging.NotificationType.Error));
            _appServices.Navigation.GoBack();
        }
    }
}
