/*
 * Lets an impersonating user finish a customer service event and hand its summary back when
 * impersonation ends. On load it fetches the finalization summary from the impersonation manager.
 * It fills the email labels, store title, reference, comment and completion-type picker from the
 * summary and builds one swipeable cell per product. On unload and before submit it copies the
 * form fields back into that same summary object. Submitting ends impersonation with the summary
 * only if the summary reports itself completed, while skipping ends it with null. Adding a product
 * and choosing a dealer navigate away.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using FFImageLoading.Maui;

using Microsoft.Maui.Controls;

using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Images;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.ListItems;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.ModalSheet;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Menu.Support;
using OneApp.Sources.Images;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Menu.Account;

public class MenuAccountControlFinalizationPageModel : ContentArchetypeViewModel

{
    /// <summary>
    /// Completion types are copied once, and the picker's options are their display names. Both
    /// directions of the mapping match on display name, so two types sharing a name would always
    /// resolve to the first one.
    /// </summary>
    private readonly List<FinalizationItem<CustomerServiceEventCompletionType>> _allCompletionTypes;
    private readonly Lazy<IImpersonationManager> _impersonationManager;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<INavigationService> _navigationService;

    #region Fields

    private readonly EntryInputViewModel _referenceInputModel;

    private readonly EditorInputViewModel _commentInputModel;

    private ObservableCollection<SummaryProductInfo> _productInfos = [];

    /// <summary>
    /// Stays null if the manager returns no summary. The form then keeps its empty values, and
    /// submitting shows the incomplete notification.
    /// </summary>
    private AccountControlFinalizationSummary _summary;

    /// <summary>
    /// Backing list for the product cells. It is replaced as a whole on every rebuild so that the
    /// setter raises its change notification.
    /// </summary>
    private List<SwipeableActionCellViewModel> _infoActionCells = [];

    #endregion Fields

    #region C-Tor

    public MenuAccountControlFinalizationPageModel(Lazy<IImpersonationManager> impersonationManager, Lazy<IAuthenticationManager> authenticationManager, Lazy<INotificationManager> notificationManager, Lazy<INavigationService> navigationService, Lazy<OneApp.Cloud.IRepository> repository, ISheetManager sheetManager)
    {
        _impersonationManager = impersonationManager;
        _notificationManager = notificationManager;
        _navigationService = navigationService;
        PageTitle = FeatureResources.AccountTakeoverSummaryViewTitle;
        _allCompletionTypes = FinalizationItems.AllCompletionTypes.ToList();

        // Options follow the order of _allCompletionTypes.
        SelectedCompletionType = new SelectInputViewModel(FeatureResources.AccountTakeoverSummaryViewServiceTypeHeader, _allCompletionTypes.Select(x => x.DisplayName).ToList(), sheetManager, false);

        // The service reference is capped at 100 characters.
        _referenceInputModel = new EntryInputViewModel
        {
            Value = string.Empty,
            MaxLength = 100
        };

        ServiceReference = new FormFieldViewModel(_referenceInputModel)
        {
            Title = FeatureResources.AccountTakeoverSummaryViewServiceReferenceHeader
        };

        _commentInputModel = new EditorInputViewModel
        {
            Value = string.Empty,
            Lines = 3
        };

        ServiceComment = new FormFieldViewModel(_commentInputModel)
        {
            Description = new FormattedText(FeatureResources.AccountTakeoverSummaryViewServiceComment),
            Title = FeatureResources.AccountTakeoverSummaryViewServiceComment,
        };

        DeleteProductCommand = new Command<string>(OnDeleteProduct);
        SkipCommand = new Command(OnSkip);
        // Starts with an empty title, which is filled with the store name on load.
        StoreInfoActionCellVM = new InfoActionCellViewModel(string.Empty, string.Empty, null, null, null, false, FontImageEnum.PencilLine);
        FooterViewModel.IsStatic = true;
        // The hero button adds a product and the primary button submits.
        FooterViewModel.UseHeroButton(FeatureResources.AccountTakeoverSummaryViewAddProductButton, new Command(OnAddNewProduct));
        FooterViewModel.UsePrimaryButton(FeatureResources.AccountTakeoverSummaryViewSubmitButtonText, new Command(OnSubmitFinalizationModel));
        OnSelectDealerCommand = new Command(OnSelectDealer);
    }

    #endregion C-Tor

    #region Properties

    public ObservableCollection<SummaryProductInfo> Products
    {
        get => _productInfos;
        set => Set(ref _productInfos, value);
    }

    public Command OnSelectDealerCommand { get; }
    public Command<string> DeleteProductCommand { get; }

    public Command SkipCommand { get; }

    public LabelViewModel CustomerEmail { get; } = new(true);

    public LabelViewModel ServiceEmail { get; } = new(true);
    public FormFieldViewModel ServiceReference { get; }

    public FormFieldViewModel ServiceComment { get; }

    public SelectInputViewModel SelectedCompletionType { get; set; }

    public InfoActionCellViewModel StoreInfoActionCellVM { get; set; }

    public List<SwipeableActionCellViewModel> ProductListCellVMs
    {
        get => _infoActionCells;
        set => Set(ref _infoActionCells, value);
    }

    public string ViewDescriptionText => FeatureResources.AccountTakeoverSummaryViewDescription;

    public string ProductsText => FeatureResources.AccountTakeoverSummaryViewProductsHeader;

    public string CommentsText => FeatureResources.AccountTakeoverSummaryViewServiceComment;

    public string StoreText => FeatureResources.AccountTakeoverSummaryViewStoreHeader;

    public string CompletionTypeText => FeatureResources.AccountTakeoverSummaryViewServiceTypeHeader;

    private IImpersonationManager ImpersonationManager => _impersonationManager.Value;

    private INotificationManager NotificationManager => _notificationManager.Value;

    private INavigationService NavigationService => _navigationService.Value;
    #endregion Properties

    #region Public Methods

    protected override Task OnDerivedLoadAsync()
    {
        // The summary is fetched again on every load, so each load refreshes the page from the
        // manager's current summary.
        _summary = ImpersonationManager.GetFinalizationSummary();

        // With a null summary, string.Format inserts an empty string for the missing email.
        CustomerEmail.Text = string.Format(FeatureResources.AccountTakeoverSummaryViewCustomerEmailHeader, _summary?.CustomerEmail);
        ServiceEmail.Text = string.Format(FeatureResources.AccountTakeoverSummaryViewServiceEmailHeader, _summary?.ServiceUserEmail);
        StoreInfoActionCellVM.Title = _summary?.CustomerServiceEvent?.StoreName ?? string.Empty;

        if (_summary != null)
        {
            // If the summary has no CustomerServiceEvent, or any step here throws, the message is
            // written out through Safe.Call and loading goes on with whatever was already
            // assigned.
            try
            {
                _referenceInputModel.Value = _summary.CustomerServiceEvent.InstallerReference;
                _commentInputModel.Value = _summary.CustomerServiceEvent.InstallerComment;
                AssignProductList();

                // Maps the stored enum to its display name. If nothing matches, the picker keeps
                // its previous value.
                var completionType = _allCompletionTypes.FirstOrDefault(x => x.Item == _summary.CustomerServiceEvent.CompletionType);

                if (completionType != null)
                {
                    SelectedCompletionType.Value = completionType.DisplayName;
                }
            }
            catch (Exception ex)
            {
                Safe.Call(() => { Console.WriteLine(ex.Message); });
            }
        }

        // Runs again outside the try, so the product cells are rebuilt even when the block above
        // stopped before its own call.
        AssignProductList();

        return Task.CompletedTask;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // Writes edits back into the summary when the page unloads, so the summary holds the
        // current form values when this page is left.
        AssignFromFieldsIntoSummary();
        return base.OnDerivedUnloadAsync();
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Each product becomes a cell labelled "FriendlyName - [ProductAction]", for example "Boiler -
    /// [Install]". Its one swipe item passes the product's serial number to DeleteProductCommand.
    /// Nothing changes when the summary is null.
    /// </summary>
    private void AssignProductList()
    {
        if (_summary != null)
        {
            ProductListCellVMs =
               _summary.CustomerServiceEvent.Products
               .Select(x =>
               {
                   var displayText = $"{x.FriendlyName} - [{x.ProductAction}]";
                   var swipeAction = new SwipeItemViewModel(FontImageEnum.TrashCan, RalvinexColors.HighlightRed, DeleteProductCommand, x.SerialNumber, false);
                   List<SwipeItemViewModel> swipeViewModels = [swipeAction];

                   return new SwipeableActionCellViewModel(displayText, null, null, null, null, null, swipeViewModels);
               })
               .ToList();
        }
    }

    private void OnAddNewProduct()
    {
        NavigationService.NavigateToAccountTakeoverFinalizationAddProduct();
    }
    private void OnSelectDealer()
    {
        NavigationService.NavigateToAccountTakeoverFinalizationSelectDealer();
    }
    private void OnDeleteProduct(string serial)
    {
        // Removes every product with that serial number, so duplicates all go at once. The cells
        // are then rebuilt from the shortened list.
        _summary.CustomerServiceEvent.Products.RemoveAll(x => x.SerialNumber == serial);
        AssignProductList();
    }

    private async void OnSubmitFinalizationModel()
    {
        // The loading scope stays open across the awaited logout.
        using (PageLoader.CreateLoadingScope())
        {
            var summary = _summary;

            if (summary != null)
            {
                // Fields are copied first so that IsCompleted judges what is currently on screen
                // rather than the values from load time.
                AssignFromFieldsIntoSummary();
            }

            // A null summary also fails this check, because null?.IsCompleted is not true.
            if (summary?.IsCompleted != true)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountTakeoverSummaryIncompleteNotification, NotificationType.Error));
                return;
            }

            await ImpersonationManager.LogOutAsImpersonatorAsync(false, summary);
        }
    }

    private void AssignFromFieldsIntoSummary()
    {
        if (_summary != null)
        {
            _summary.CustomerServiceEvent.InstallerReference = _referenceInputModel.Value;
            _summary.CustomerServiceEvent.InstallerComment = _commentInputModel.Value;

            // Maps the picker's text back to the enum. If the text matches no display name, for
            // example when nothing is selected, the stored completion type is left unchanged.
            var completionType = _allCompletionTypes.FirstOrDefault(x => x.DisplayName == SelectedCompletionType.Value);

            if (completionType != null)
            {
                _summary.CustomerServiceEvent.CompletionType = completionType.Item;
            }
        }
    }

    private async void OnSkip()
    {
        // Ends impersonation without passing any summary.
        await ImpersonationManager.LogOutAsImpersonatorAsync(false, null);
    }
    #endregion Private Methods

    #region NestedClasses

    /// <summary>
    /// Product row shape behind the Products collection. DisplayText uses the same "Name -
    /// [Action]" format as the swipeable product cells.
    /// </summary>
    public class SummaryProductInfo
    {
        public string ProductTypeName { get; set; }

        public string FriendlyName { get; set; }

        public string SerialNumber { get; set; }

        public string Action { get; set; }

        public string DisplayText => $"{FriendlyName} - [{Action}]";
    }

    #endregion NestedClasses
}
