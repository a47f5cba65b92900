/*
 * Collects a support message made of a product, a category and a question, sends it as a feedback
 * email, and then moves to the thank-you page or shows an error. The product choices are an entry
 * for the app itself followed by the friendly names of the known products, and the categories are
 * a fixed list. The form can be pre-filled from a JSON UserFeedback passed under UserFeedbackKey.
 * Change handlers, attached on load and detached on unload, recompute FormIsValid, which drives
 * whether Send is enabled. On send, an analytics message is published before the email is
 * attempted.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Support;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Messaging;

namespace OneApp.PageModels.Menu.Support;

public class MenuSendUsAMessagePageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// This navigation parameter must hold a JSON-serialized UserFeedback. OnViewInitializedAsync
    /// reads it with the indexer, so the key has to be present.
    /// </summary>
    public const string UserFeedbackKey = "UserFeedbackKey";
    /// <summary>
    /// These services are resolved only on first use, through the private properties further down.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IFeedbackManager> _feedbackManager;
    private readonly IProductList _productList;
    private readonly ITinyMessengerHub _messengerHub;
    private string _pageDescription;
    private FormFieldViewModel _productSelect;
    private FormFieldViewModel _categorySelect;
    private FormFieldViewModel _questionEditor;
    private bool _formIsValid;  
    private UserFeedback? _userFeedback;
    
    public MenuSendUsAMessagePageModel(Lazy<INavigationService> navigationService, Lazy<INotificationManager> notificationManager, 
        Lazy<IFeedbackManager> feedbackManager, ISheetManager sheetManager, IProductList productList, ITinyMessengerHub messengerHub) 
    {
        _navigationService = navigationService;
        _notificationManager = notificationManager;
        _feedbackManager = feedbackManager;
        _productList = productList;

        PageTitle = FeatureResources.DiagnosticsSendMessage;
        _pageDescription = FeatureResources.GeneralContactUsDescription;

        // The app entry comes first so that a message can concern no specific product. OnSend maps
        // this entry back to a null product.
        var productItems = new List<string> { FeatureResources.SupportProductApp };
        // Friendly names serve as both the display text and the lookup key. OnSend takes the first
        // product with a matching name, so duplicate names resolve to the earlier product.
        productItems.AddRange(_productList.Products.Select(x => x.FriendlyName));

        var selectInput = new SelectInputViewModel(FeatureResources.SupportProductSelectorProduct, productItems, sheetManager);
        _productSelect = new FormFieldViewModel(selectInput)
        {
            Title = FeatureResources.SupportProductSelectorProduct
        };

        var categorySelect =
            new SelectInputViewModel(FeatureResources.SupportQuestionFormulaLabelCategory, GetAllSupportCategories(), sheetManager);
        _categorySelect = new FormFieldViewModel(categorySelect)
        {
            Title = FeatureResources.SupportQuestionFormulaLabelCategory
        };

        var questionEditor = new EditorInputViewModel
        {
            Lines = 5
        };
        
        _questionEditor = new FormFieldViewModel(questionEditor)
        {
            Title = FeatureResources.GeneralContactUsQuestion
        };

        _messengerHub = messengerHub;
            
        FooterViewModel.UseHeroButton(FeatureResources.SupportSummaryButtonSend, new RelayCommand(OnSend), false);
        FooterViewModel.IsStatic = true;
    }

    public string PageDescription => _pageDescription;

    public FormFieldViewModel ProductSelect => _productSelect;

    public FormFieldViewModel CategorySelect => _categorySelect;

    public FormFieldViewModel QuestionEditor => _questionEditor;

    public bool FormIsValid
    {
        get => _formIsValid;
        // Validity and the Send button stay in step, because every assignment also sets the
        // button's enabled state.
        set
        {
            Set(ref _formIsValid, value);
            FooterViewModel.Hero.IsEnabled = value;
        }
    }

    private IFeedbackManager FeedbackManager => _feedbackManager.Value;
    
    private INavigationService NavigationService => _navigationService.Value;
    
    private INotificationManager NotificationManager => _notificationManager.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If the JSON is the literal null, Deserialize returns null and nothing is pre-filled. A
        // missing key makes the indexer throw instead.
        _userFeedback = JsonSerializer.Deserialize<UserFeedback>(parameters[UserFeedbackKey]);
        if (_userFeedback != null)
        {
            // A stored feedback without a product selects the app entry, the same entry that
            // OnSend turns back into null.
            _productSelect.Value = _userFeedback.SelectedProduct?.FriendlyName ?? FeatureResources.SupportProductApp;
            _categorySelect.Value = _userFeedback.Category;
            _questionEditor.Value = _userFeedback.Question;
        }
        
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribing on load and unsubscribing on unload keeps repeated loads from stacking
        // duplicate handlers.
        _productSelect.ActionViewModel.ValueChanged += OnChanged;
        _categorySelect.ActionViewModel.ValueChanged += OnChanged;
        _questionEditor.ActionViewModel.ValueChanged += OnChanged;
        
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _productSelect.ActionViewModel.ValueChanged -= OnChanged;
        _categorySelect.ActionViewModel.ValueChanged -= OnChanged;
        _questionEditor.ActionViewModel.ValueChanged -= OnChanged;

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Every field must be non-empty. A question made only of spaces still passes, because only
    /// null and empty are rejected.
    /// </summary>
    private void OnChanged(object sender, InputEventArgs oldValue)
    {
        FormIsValid = !string.IsNullOrEmpty(_productSelect.Value) &&
                      !string.IsNullOrEmpty(_categorySelect.Value) &&
                      !string.IsNullOrEmpty(_questionEditor.Value);
    }

    private async void OnSend()
    {
        using var __ = PageLoader.CreateLoadingScope();

        // The app entry gives a null product. Any other name gives the ProductInfo of the first
        // product with that friendly name, or null if no product matches.
        var feedback = new UserFeedback
        {
            SelectedProduct =
                ProductSelect.Value == FeatureResources.SupportProductApp 
                    ? null 
                    : _productList.Products.Where(x => x.FriendlyName == ProductSelect.Value).FirstOrDefault()?.ProductInfo,
            Category = CategorySelect.Value,
            Question = QuestionEditor.Value
        };

        // A null product, whether from the app entry or an unmatched name, publishes the app-level
        // analytics event. Otherwise the product type is derived from ProductInfo.
        if (feedback.SelectedProduct == null)
        {
            _messengerHub.Publish(Utilities.Messaging.AppSupportSubmitAnalyticsMessage.AppSupportSubmit());
        }
        else
        {
            var productType = ProductTypeFactory.GetByProductInfo(feedback.SelectedProduct);
            _messengerHub.Publish(AppSupportSubmitAnalyticsMessage.AppSupportSubmitProduct(productType));
        }
        
        // The boolean from the feedback manager alone decides between the thank-you page and the
        // error notification.
        if (await FeedbackManager.SendFeedbackEmailAsync(feedback))
        {
            NavigationService.NavigateToContactUsThankYou();
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralContactUsError, NotificationType.Error));
        }
    }

    /// <summary>
    /// A fresh list is built on each call, and this order is the order shown in the category
    /// selector.
    /// </summary>
    private List<string> GetAllSupportCategories()
    {
        return new List<string>
        {
            FeatureResources.SupportCategoryAccount,
            FeatureResources.SupportCategoryNetwork,
            FeatureResources.SupportCategorySound,
            FeatureResources.SupportCategoryMultiroom,
            FeatureResources.SupportCategoryHardwareInterface,
            FeatureResources.SupportCategoryProductSetup,
            FeatureResources.SupportCategoryProductMusicServices,
            FeatureResources.SupportCategoryProductRequestForChanges,
            FeatureResources.SupportCategoryReportABug,
            FeatureResources.SupportCategoryProductOther
        };
    }
}
