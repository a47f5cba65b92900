/*
 * Lists the account's third-party integration access codes and lets the user create, copy and
 * revoke them. On load, the repository's access codes are filtered to the ThirdPartyIntegration
 * purpose, and each one becomes an item whose action cell uses the pin code as its title and
 * carries copy and delete actions bound to that code. Creating or revoking a code changes Codes in
 * place and then recomputes GotCodes, so the view's empty state follows the item count. The
 * repository is resolved lazily, the first time Repository is read.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Menu.Settings;
using OneApp.Strings;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.PageModels.Menu.Settings;

public class MenuIntegrationsViewModel  : ContentArchetypeViewModel
{
    readonly Lazy<IRepository> _repository;
    readonly IAppServices _appServices;

    private string _info;
    private ObservableCollection<IntegrationItemViewModel> _codes = new();
    private ICommand _addCommand;
    private bool _gotCodes = false;

    public MenuIntegrationsViewModel(Lazy<IRepository> repository, IAppServices appServices)
    {
        PageTitle = FeatureResources.IntegrationsTitle;
        _repository = repository;
        _appServices = appServices;

        // Info is set once to the empty-state text and is never changed afterwards.
        _info = FeatureResources.IntegrationsEmptyText;
        _addCommand = new RelayCommand(HandleCreateNew);

        RightNavigationItems = new List<NavigationItem>
        {
            new NavigationItem(ImageType.General_Add, AddCommand)
        };
    }
    
    public string Info => _info;

    public ICommand AddCommand => _addCommand;
    
    public ObservableCollection<IntegrationItemViewModel> Codes 
    { 
        get => _codes;
        private set => Set(ref _codes, value);
    }
    
    public bool GotCodes
    {
        get => _gotCodes;
        private set => Set(ref _gotCodes, value);
    }
    
    private IRepository Repository => _repository.Value;

    /// <summary>
    /// Codes is replaced with a fresh collection rather than cleared. If the repository returns
    /// null, the page ends up with an empty list and GotCodes is false.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        var accessCodes = await Repository.GetAccountControlAccessCodesAsync();

        var newItems = new ObservableCollection<IntegrationItemViewModel>();

        if (accessCodes != null)
        {
            newItems = new ObservableCollection<IntegrationItemViewModel>(accessCodes.Where(x => x.Purpose == Core.Models.Accounts.AccountAccessPurpose.ThirdPartyIntegration)
                .Select(a => CreateTokenViewModel(a.Label, a.PinCode)));
        }
        
        Codes = newItems;
        GotCodes = Codes.Count > 0;
    }
    
    /// <summary>
    /// Runs as async void because a RelayCommand calls it, so the caller never awaits its result.
    /// </summary>
    private async void HandleCreateNew()
    {
        var result = await _appServices.Dialog.ShowInputPromptAsync(FeatureResources.IntegrationsNewBody, FeatureResources.IntegrationsNewTitle,
            FeatureResources.GeneralCreate, FeatureResources.GeneralCancel);

        // A null result skips creation entirely. An empty or whitespace-only label falls back to a
        // new GUID string, so the request always sends a non-blank label.
        if (result != null)
        {
            if (string.IsNullOrEmpty(result) || string.IsNullOrWhiteSpace(result))
            {
                result = Guid.NewGuid().ToString();
            }
            
            var response = await Repository.GenerateThirdPartyIntegrationAccessCodeAsync(result);

            // A null response adds nothing and leaves GotCodes as it was.
            if (response != null)
            {
                Codes.Add(CreateTokenViewModel(response.Label, response.PinCode));
                GotCodes = Codes.Count > 0;
            }
        }
    }
    
    /// <summary>
    /// The token serves both as the cell's title and as the parameter for both actions. DeleteAsync
    /// later finds the item by comparing ViewModel.Title with the token, so the title must stay
    /// equal to the code.
    /// </summary>
    private IntegrationItemViewModel CreateTokenViewModel(string name, string token)
    {
        return new IntegrationItemViewModel(name, new MultiCommandActionCellViewModel(token, new List<MultiCommandActionCellViewModel.MultiCommandAction>
        {
            new MultiCommandActionCellViewModel.MultiCommandAction(ImageType.General_Copy, new RelayCommand<string>(CopyToClipboard), token)
            ,
            new MultiCommandActionCellViewModel.MultiCommandAction(ImageType.General_Delete, new RelayCommand<string>(DeleteAsync), token)
        }));
        }
    
    private async void CopyToClipboard(string token)
    {
        await _appServices.AppEssentials.SetClipboardTextAsync(token);
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.IntegrationsCopySuccess));
    }
    
    private async void DeleteAsync(string token)
    {
        var deleteSuccess = await _appServices.Dialog.ShowPromptAsync(FeatureResources.IntegrationsDeleteBody, FeatureResources.IntegrationsDeleteTitle, FeatureResources.ItemDelete, FeatureResources.GeneralCancel);
        
        if (deleteSuccess == true)
        {
            var success = await Repository.RevokeAccountControlAccessCodesAsync(token);

            // When revocation fails, an error notification is shown and the list is left
            // unchanged.
            if (success == false)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.IntegrationsFailedDelete, NotificationType.Error));
                return;
            }
        
            // The first item whose title equals the token is removed. If none matches,
            // FirstOrDefault yields null and Remove does nothing.
            var item = _codes.FirstOrDefault(x => x.ViewModel.Title == token);
            Codes.Remove(item);
            GotCodes = Codes.Count > 0;
        }
    }
}
