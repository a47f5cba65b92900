/*
 * Backs the account settings page. It shows the signed-in user's name, initials and email, and
 * lists menu cells for contact info, email, password, a beta community link and log upload. On
 * load it asks for an account refresh and subscribes to account changes. It also starts a
 * background email-verification check that rebuilds the menu so the email cell can show a
 * notification dot. Sign-out and account deletion are exposed as commands, and a header link opens
 * the account page in a browser.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Menu.Account;
using Account = OneApp.Core.Models.Accounts.Account;

public class MenuAccountPageModel : PageViewModelBase
{
    /// <summary>
    /// One static logger is shared by every instance; it is used only when reading the account
    /// fails during view initialization.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MenuAccountPageModel");

    /// <summary>
    /// These services are wrapped in Lazy and resolved on first use through the private properties
    /// below, not in the constructor.
    /// </summary>
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<ICloudConfiguration> _cloudConfiguration;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IBrowserService> _browserService;
    private readonly ITinyMessengerHub _messenger;
    private readonly IAccountManager _accountManager;
    private readonly INotificationManager _notificationManager;
    private readonly RelayCommand _signOutCommand;
    private readonly RelayCommand _deleteAccountCommand;

    /// <summary>
    /// True when the email is unverified or an email change is still unconfirmed; it drives the
    /// email cell's notification dot.
    /// </summary>
    private bool _hasAccountAction;

    #region Properties

    private string _name = string.Empty;
    private string _initials = string.Empty;
    private string _email = string.Empty;
    private ObservableCollection<ActionCellBaseViewModel> _accountItems;
    private string _signOutText;
    private string _deleteAccountText;
    private AccountInfoViewModel _accountInfoVm = new AccountInfoViewModel();

    public MenuAccountPageModel(INotificationManager notificationManager,
        IAccountManager accountManager,
        ITinyMessengerHub messenger,
        Lazy<INavigationService> navigationService,
        Lazy<ICloudConfiguration> cloudConfiguration,
        Lazy<IRepository> repository,
        Lazy<IBrowserService> browserService)
    {
        PageTitle = FeatureResources.AccountSettingsLabelHeader;
        _repository = repository;
        _cloudConfiguration = cloudConfiguration;
        _notificationManager = notificationManager;
        _accountManager = accountManager;
        _navigationService = navigationService;
        _messenger = messenger;
        _browserService = browserService;

        // The menu is built here while HasAccountAction is still false, so the email dot starts
        // hidden until CheckForEmailVerificationAsync rebuilds the list.
        _accountItems = CreateMenuItems();

        _signOutText = FeatureResources.AccountSettingsSignOut;
        _signOutCommand = new RelayCommand(OnSignOut);

        _deleteAccountText = FeatureResources.AccountSettingsDeleteAccountTitle;
        _deleteAccountCommand = new RelayCommand(OnDeleteAccountClicked);
        // Adds one header item with a link icon that opens the account page in a browser.
        RightNavigationItems = new List<NavigationItem> { new(FontImageEnum.Link, new RelayCommand(NavigateToAccountInBrowser)) };
    }

    public string SignOutText => _signOutText;

    public RelayCommand SignOutCommand => _signOutCommand;

    public string DeleteAccountText => _deleteAccountText;

    public RelayCommand DeleteAccountCommand => _deleteAccountCommand;

    public AccountInfoViewModel AccountInfoVM
    {
        get => _accountInfoVm;
        set => Set(ref _accountInfoVm, value);
    }

    public ObservableCollection<ActionCellBaseViewModel> AccountItems
    {
        get => _accountItems;
        // Set raises change notification, so replacing the whole collection makes the view re-read
        // it.
        set => Set(ref _accountItems, value);
    }

    public string Initials
    {
        get => _initials;
        set => Set(ref _initials, value);
    }

    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    public string Email
    {
        get => _email;
        set => Set(ref _email, value);
    }

    public bool HasAccountAction
    {
        get => _hasAccountAction;
        // Only this class writes the flag; CheckForEmailVerificationAsync sets it before it
        // rebuilds the menu.
        private set => Set(ref _hasAccountAction, value);
    }

    private IRepository Repository => _repository.Value;
    private ICloudConfiguration CloudConfiguration => _cloudConfiguration.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IBrowserService Browser => _browserService.Value;

    #endregion

    protected override Task OnLoadAsync()
    {
        // Asks listeners to refresh the account; any resulting update arrives through
        // OnAccountChanged, which is subscribed next.
        _messenger.Publish(new RefreshAccountMessage());
        _accountManager.OnAccountChanged += HandleOnAccountChanged;
        // The check runs without blocking page load, and its results update the page whenever it
        // finishes.
        BackgroundTask.RunNonBlocking(CheckForEmailVerificationAsync(), true);

        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        // Removes the handler added in OnLoadAsync, so repeated load and unload cycles do not
        // stack duplicate handlers.
        _accountManager.OnAccountChanged -= HandleOnAccountChanged;
        return base.OnUnloadAsync();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        try
        {
            // Fills the header from the currently stored account; if this throws, the error is
            // logged and an error notification is shown instead.
            var account = _accountManager.GetAccount();
            UpdateAccountInfo(account);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred while retrieving the account information");
            _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsDialogError, NotificationType.Error));
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private async Task CheckForEmailVerificationAsync()
    {
        // Negated below, so a false result means the user still has to verify their email.
        var isEmailVerified = await _accountManager.HasVerifiedEmailAsync(true);
        var userNeedsToVerifyEmail = !isEmailVerified;

        // Despite its name, this call returns a string; any non-empty value counts as a pending
        // unconfirmed email.
        var unconfirmedEmail = await _accountManager.HasUnconfirmedEmailAsync();
        var hasUnconfirmedEmail = !string.IsNullOrEmpty(unconfirmedEmail);

        // For example, if the email is verified and the unconfirmed value is empty, the flag is
        // false; if the unconfirmed value is non-empty, the flag is true regardless of
        // verification.
        HasAccountAction = userNeedsToVerifyEmail || hasUnconfirmedEmail;
        // Cells read HasAccountAction only when they are built, so the list must be recreated to
        // show the new dot state.
        AccountItems = CreateMenuItems();
    }

    private void HandleOnAccountChanged(object sender, EventArg<Account> e)
    {
        var account = e.Data;

        // Null account events are ignored, so the last shown info stays on screen.
        if (account != null)
        {
            UpdateAccountInfo(account);
        }
    }

    private void UpdateAccountInfo(Account account)
    {
        if (account is null)
        {
            return;
        }

        string firstName = account.ContactInfo?.FirstName;
        // Only the last name defaults to empty; a missing first name is passed on as null to the
        // name helpers.
        string lastName = account.ContactInfo?.LastName ?? string.Empty;

        Name = StringExtensions.MergeFirstNameAndLastName(firstName, lastName);
        Initials = StringExtensions.GetInitialsFromName(firstName, lastName);
        Email = account.Email ?? string.Empty;

        // These copies run after the page properties are set, so AccountInfoVM receives the
        // freshly computed values.
        AccountInfoVM.Initials = Initials;
        AccountInfoVM.Email = Email;
        AccountInfoVM.Name = Name;
    }

    private async void NavigateToAccountInBrowser()
    {
        // The access token is URI-escaped so characters such as + or / survive in the query, and a
        // missing token becomes an empty value.
        var accountPageURL = $"{CloudConfiguration.BaseUrl}?bearertoken={Uri.EscapeDataString(Repository.AccessToken ?? string.Empty)}";
        await Browser.OpenUrlInBrowserAsync(accountPageURL, AppBrowserLaunchMode.PreferredPackages);
    }

    /// <summary>
    /// Builds five cells in fixed display order; only the email cell carries the notification dot,
    /// taken from HasAccountAction at call time.
    /// </summary>
    private ObservableCollection<ActionCellBaseViewModel> CreateMenuItems()
    {
        var items = new ObservableCollection<ActionCellBaseViewModel>
        {
            new CommandActionCellViewModel(
                FeatureResources.AccountSettingsLabelName,
                new RelayCommand(OnContactInformationClicked),
                rightFontImage: FontImageEnum.RightChevron)
                { ShowDivider = true },
            new CommandActionCellViewModel(
                FeatureResources.ResetPasswordLabelEmail,
                new RelayCommand(OnEmailClicked),
                rightFontImage: FontImageEnum.RightChevron,
                isNotificationDotVisible: HasAccountAction)
                { ShowDivider = true },
            new CommandActionCellViewModel(
                FeatureResources.RegisterLabelPassword,
                new RelayCommand(OnPasswordClicked),
                rightFontImage: FontImageEnum.RightChevron)
                { ShowDivider = true },
            new CommandActionCellViewModel(
                Unfinished.BetaTestCommunity.Text("Join the Contoso Tester Community"),
                new RelayCommand(NavigateToBetaCommunity),
                rightFontImage: FontImageEnum.Link)
                { ShowDivider = true },
            new CommandActionCellViewModel(
                FeatureResources.TroubleshootButtonSendAppLogs,
                new RelayCommand(OnAppLogsUploadTapped),
                rightFontImage: FontImageEnum.RightChevron)
                { ShowDivider = true }
        };
        return items;
    }

    private void OnEmailClicked()
    {
        NavigationService.NavigateToAccountEmail();
    }

    private void OnContactInformationClicked()
    {
        NavigationService.NavigateToMenuContactInformationView();
    }

    private void OnPasswordClicked()
    {
        NavigationService.NavigateToAccountPassword();
    }

    private async void NavigateToBetaCommunity()
    {
        // Unlike the account link, this call passes no launch mode.
        await Browser.OpenUrlInBrowserAsync(FaqConstants.BetaTestCommunity.General);
    }

    private void OnAppLogsUploadTapped()
    {
        // No parameters are passed to the log upload screen.
        NavigationService.NavigateToTroubleshootSendLogs(null);
    }

    private void OnDeleteAccountClicked()
    {
        NavigationService.NavigateToAccountDelete();
    }

    private void OnSignOut()
    {
        // Two messages are published in order, first token deletion and then signed-out, before
        // navigating back to the welcome page.
        _messenger.Publish(new DeleteTokenMessage());
        _messenger.Publish(new SignedOutMessage());

        NavigationService.NavigateToWelcome(WelcomeNavigationOrigin.Other);
    }
}
