/*
 * Builds and submits a beta feedback form for one product. The form has four radio groups filled
 * from a dictionary helper, five free-text editor fields and a footer button that sends a feedback
 * ticket through the repository. Navigation must supply a jabber id, which OnViewInitializedAsync
 * turns into a serial number and a resolved product before it wires up the change events. Every
 * radio selection and text change runs ShouldCheckIfFieldsHasBeenFilled, which decides whether the
 * footer button is enabled. Submitting creates the ticket, then attaches app log files and uploads
 * product logs, and shows a success or failure dialog depending on which of those calls succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Cloud.DTO.Product;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.IO;

namespace OneApp.PageModels.Products.Settings;

public class MozartBetaFeedbackPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter name under which the caller must pass the jabber id.
    /// OnViewInitializedAsync reads it with the dictionary indexer, which throws when the key is
    /// absent.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    private readonly IDialogService _dialogService;

    /// <summary>
    /// These dependencies are resolved on first use through the private properties further down, so
    /// constructing the page does not create them.
    /// </summary>
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IFileSystem> _fileSystem;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IFeedbackManager> _feedbackManager;
    private readonly Lazy<IAppConfiguration> _appConfiguration;
        
    private readonly MozartBetaFeedbackDictionaryHelper _mozartBetaFeedbackDictionaryHelper;

    private IProduct? _product;
    /// <summary>
    /// Both flags are readonly and initialised to true, so every submitted ticket reports YES for
    /// both app and product log upload.
    /// </summary>
    private readonly bool _uploadAppLogs = true;
    private readonly bool _uploadProductLogs = true;

    /// <summary>
    /// Set in OnViewInitializedAsync from the navigation parameter; _serialNumber is sent as the
    /// ticket's Serial.
    /// </summary>
    private string _jabberId = string.Empty;
    private string _serialNumber = string.Empty;

    /// <summary>
    /// Radio groups that back the selection sheets. Their items are added once in the constructor,
    /// and their RadioSelectionHasChanged events update the matching action cells.
    /// </summary>
    private RadioGroupViewModel ProductOptions { get; set; } = new(string.Empty, null, null);
    private RadioGroupViewModel FeatureOptions { get; set; } = new (string.Empty, null, null);
    private RadioGroupViewModel OccurrenceRateOptions { get; set; } = new (string.Empty, null, null);
    private RadioGroupViewModel WorkAroundOptions { get; set; } = new (string.Empty, null, null);

    public MozartBetaFeedbackPageModel(Lazy<IFeedbackManager> feedbackManager, Lazy<IRepository> repository, Lazy<IAppConfiguration> appConfiguration, Lazy<IFileSystem> fileSystem, Lazy<IProductList> productList, IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager, IDialogService dialogService)
    {
        _feedbackManager = feedbackManager;
        _repository = repository;
        _appConfiguration = appConfiguration;
        _fileSystem = fileSystem;
        _productList = productList;
        _appManagers = appManagers;
        _appServices = appServices;
        _sheetManager = sheetManager;
        _dialogService = dialogService;

        this.PageTitle = FeatureResources.ProductBetaGiveFeedback;
        _mozartBetaFeedbackDictionaryHelper = new MozartBetaFeedbackDictionaryHelper();

        // The radio groups are populated here so any sheet can show them; their change handlers
        // are attached later, in OnViewInitializedAsync.
        CreateOptionsForSelection();
            
        TitleForBugViewModel = CreateLabelInformation(lines: 2);
            
        ProductActionCellViewModel = new CommandActionCellViewModel(
            title: FeatureResources.GeneralChoose,
            command: new GuardedRelayCommand(ShowSheetOnProductCommand),
            leftImage: ImageType.IosChevronRight);

        FeatureActionCellViewModel = new CommandActionCellViewModel(
            title: FeatureResources.GeneralChoose,
            command: new GuardedRelayCommand(ShowSheetOnCategoryCommand),
            leftFontImage: FontImageEnum.Minus);

        StepsToReproduceViewModel = CreateLabelInformation(
            lines: 4,
            description: FeatureResources.ProductBetaFeedbackPleaseProvide
            );

        ExpectedBehaviourViewModel = CreateLabelInformation(
            lines: 4,
            description: FeatureResources.ProductBetaFeedbackBrieflyDescribe
            );

        ActualBehaviourViewModel = CreateLabelInformation(
            lines: 4,
            description: FeatureResources.ProductBetaFeedbackShareWithUs
            );

        OccurrenceRateActionCellViewModel = new CommandActionCellViewModel(
            title: FeatureResources.GeneralChoose,
            command: new GuardedRelayCommand(ShowSheetOnOccurenceRateCommand),
            leftImage: ImageType.IosChevronRight);

        WorkAroundViewModel = CreateLabelInformation(
            lines: 4,
            description: FeatureResources.ProductBetaFeedbackDescribeAnySteps
            );

        WorkAroundActionCellViewModel = new CommandActionCellViewModel(
            title: FeatureResources.GeneralChoose,
            command: new GuardedRelayCommand(ShowSheetOnWorkaroundCommand),
            leftImage: ImageType.IosChevronRight);

        // Two command instances call SendErrorReport: this one is given minLoadingTime 3000, while
        // the footer button's own command is created without that argument.
        SendErrorReportCommand = new GuardedRelayCommand(SendErrorReport, minLoadingTime: 3000);

        this.FooterViewModel.UseHeroButton(FeatureResources.ProductBetaFeedbackSubmitBug, new GuardedRelayCommand(SendErrorReport));
        // The submit button starts disabled; the only code that enables it is
        // ShouldCheckIfFieldsHasBeenFilled, once the form is complete.
        this.FooterViewModel.Hero.IsEnabled = false;
    }

    public string Description => FeatureResources.ProductBetaFeedbackUseTheForm;

    public string TitleForBugTitle => FeatureResources.ProductBetaFeedbackTitleForBug;
    public FormFieldViewModel TitleForBugViewModel { get; }

    public string ProductTitle => FeatureResources.GeneralProduct;
    public CommandActionCellViewModel ProductActionCellViewModel { get; }

    public string FeatureTitle => FeatureResources.ProductBetaFeedbackFeature;
    public CommandActionCellViewModel FeatureActionCellViewModel { get; }

    public string StepsToReproduceTitle => FeatureResources.ProductBetaFeedbackStepsToReproduce;
    public FormFieldViewModel StepsToReproduceViewModel { get; }

    public string ExpectedBehaviourTitle => FeatureResources.ProductBetaFeedbackExpectedBehaviour;
    public FormFieldViewModel ExpectedBehaviourViewModel { get; }

    public string ActualBehaviourTitle => FeatureResources.ProductBetaFeedbackActualBehaviour;
    public FormFieldViewModel ActualBehaviourViewModel { get; }

    public string OccurrenceRateTitle => FeatureResources.ProductBetaFeedbackOccurranceRate;
    public CommandActionCellViewModel OccurrenceRateActionCellViewModel { get; }

    public string WorkAroundTitle => FeatureResources.ProductBetaFeedbackWorkAround;
    public CommandActionCellViewModel WorkAroundActionCellViewModel { get; }
    public FormFieldViewModel WorkAroundViewModel { get; }

    public string ProductBetaUploadLogsDisclaimerTitle => FeatureResources.ProductBetaUploadLogsDisclaimer;

    public ICommand SendErrorReportCommand { get; }

    private IFeedbackManager FeedbackManager => _feedbackManager.Value;
    private IRepository Repository => _repository.Value;
    private IAppConfiguration AppConfiguration => _appConfiguration.Value;
    private IFileSystem FileSystem => _fileSystem.Value;
    private IProductList ProductList => _productList.Value;

    /// <summary>
    /// Reads the jabber id, derives the serial number and resolves the product. It then subscribes
    /// the validation handler to every text field and a title-updating handler to each radio group.
    /// _product is nullable, and submission uses _product?.ProductInfo, so a null result passes
    /// null product info onward.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _jabberId = parameters[JabberIdKey];
        _serialNumber = JabberId.ParseOrInvalid(_jabberId).SerialNumber;

        _product = ProductList.ResolveByJabberId(_jabberId);

        this.TitleForBugViewModel.ActionViewModel.ValueChanged += FormFieldViewPropertyChanged;
        ProductOptions.RadioSelectionHasChanged += ProductSelectionHasChanged;

        FeatureOptions.RadioSelectionHasChanged += CategoryRadioSelectionHasChanged;

        StepsToReproduceViewModel.ActionViewModel.ValueChanged += FormFieldViewPropertyChanged;
        ExpectedBehaviourViewModel.ActionViewModel.ValueChanged += FormFieldViewPropertyChanged;
        ActualBehaviourViewModel.ActionViewModel.ValueChanged += FormFieldViewPropertyChanged;

        OccurrenceRateOptions.RadioSelectionHasChanged += OccurrenceRateRadioSelectionHasChanged;

        WorkAroundOptions.RadioSelectionHasChanged += WorkAroundRadioSelectionHasChanged;
        WorkAroundViewModel.ActionViewModel.ValueChanged += FormFieldViewPropertyChanged;

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Removes exactly the handlers added in OnViewInitializedAsync. Any subscription added there
    /// needs a matching removal here, so the page's handlers are not left attached to the field and
    /// radio view models.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        this.TitleForBugViewModel.ActionViewModel.ValueChanged -= FormFieldViewPropertyChanged;
        ProductOptions.RadioSelectionHasChanged -= ProductSelectionHasChanged;

        FeatureOptions.RadioSelectionHasChanged -= CategoryRadioSelectionHasChanged;

        StepsToReproduceViewModel.ActionViewModel.ValueChanged -= FormFieldViewPropertyChanged;
        ExpectedBehaviourViewModel.ActionViewModel.ValueChanged -= FormFieldViewPropertyChanged;
        ActualBehaviourViewModel.ActionViewModel.ValueChanged -= FormFieldViewPropertyChanged;

        OccurrenceRateOptions.RadioSelectionHasChanged -= OccurrenceRateRadioSelectionHasChanged;

        WorkAroundOptions.RadioSelectionHasChanged -= WorkAroundRadioSelectionHasChanged;
        WorkAroundViewModel.ActionViewModel.ValueChanged -= FormFieldViewPropertyChanged;

        return base.OnDerivedUnloadAsync();
    }

    #region Private Methods

    #region Set up

    private void CreateOptionsForSelection()
    {
        CreateRadioGroupModel(MozartBetaFeedbackDictionaryEnum.Category, FeatureOptions);
        CreateRadioGroupModel(MozartBetaFeedbackDictionaryEnum.OccurrenceRate, OccurrenceRateOptions);
        CreateRadioGroupModel(MozartBetaFeedbackDictionaryEnum.WorkAround, WorkAroundOptions);
        CreateRadioGroupModel(MozartBetaFeedbackDictionaryEnum.Products, ProductOptions);
    }

    /// <summary>
    /// The dictionary value becomes the visible title and the key becomes the radio id.
    /// </summary>
    private void CreateRadioGroupModel(MozartBetaFeedbackDictionaryEnum type, RadioGroupViewModel radioGroup)
    {
        // Items are added in the order the helper enumerates the pairs, each unselected, so a
        // sheet opens with nothing chosen. Example: a pair with key k and value v gives a cell
        // titled v, and k is later passed to the selection handlers.
        var dictionaryValues = _mozartBetaFeedbackDictionaryHelper.GetKeyValuePairsForType(type);
        foreach (var item in dictionaryValues)
        {
            var radioAction = new RadioActionCellViewModel(
                title: item.Value,
                id: item.Key,
                selected: false);
            radioGroup.Add(radioAction);
        }
    }

    /// <summary>
    /// Wraps a multi-line editor in a form field. A null description yields an empty title, as for
    /// the two-line bug-title field.
    /// </summary>
    private FormFieldViewModel CreateLabelInformation(int lines, string? description = null)
    {
        var editor = new EditorInputViewModel { Lines = lines };
        return new FormFieldViewModel(editor) { Title = description ?? string.Empty };
    }

    #endregion

    #region Show Selection

    /// <summary>
    /// Opens a sheet over the same ProductOptions group the page subscribed to, so a choice made in
    /// the sheet raises ProductSelectionHasChanged. The other three sheet methods follow the same
    /// pattern with their own group.
    /// </summary>
    private async void ShowSheetOnProductCommand()
    {
        var sheetModel = new RadioListSheetModel(FeatureResources.GeneralProduct, string.Empty, ProductOptions);
        await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
    }

    private async void ShowSheetOnCategoryCommand()
    {
        var sheetModel = new RadioListSheetModel(FeatureResources.ProductBetaFeedbackFeature, string.Empty, FeatureOptions);
        await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
    }

    private async void ShowSheetOnOccurenceRateCommand()
    {
        var sheetModel = new RadioListSheetModel(FeatureResources.ProductBetaFeedbackOccurranceRate, string.Empty, OccurrenceRateOptions);
        await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
    }

    private async void ShowSheetOnWorkaroundCommand()
    {
        var sheetModel = new RadioListSheetModel(FeatureResources.ProductBetaFeedbackWorkAround, string.Empty, WorkAroundOptions);
        await _sheetManager.DisplayRadioListSheetAsync(sheetModel);
    }

    #endregion

    #region Event Updates

    /// <summary>
    /// The radio event supplies only the key, so the displayed title is looked up from the helper
    /// by key and type, while the key itself is stored as the cell Id. The Id is what submission
    /// and validation read. The three handlers below repeat this for their own groups.
    /// </summary>
    private void ProductSelectionHasChanged(object? sender, string key)
    {
        ProductActionCellViewModel.Title = _mozartBetaFeedbackDictionaryHelper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.Products, key);
        ProductActionCellViewModel.Id = key;
        ShouldCheckIfFieldsHasBeenFilled();
    }

    private void CategoryRadioSelectionHasChanged(object? sender, string key)
    {
        FeatureActionCellViewModel.Title = _mozartBetaFeedbackDictionaryHelper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.Category, key);
        FeatureActionCellViewModel.Id = key;
        ShouldCheckIfFieldsHasBeenFilled();
    }

    private void OccurrenceRateRadioSelectionHasChanged(object? sender, string key)
    {
        OccurrenceRateActionCellViewModel.Title = _mozartBetaFeedbackDictionaryHelper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.OccurrenceRate, key);
        OccurrenceRateActionCellViewModel.Id = key;
        ShouldCheckIfFieldsHasBeenFilled();
    }

    private void WorkAroundRadioSelectionHasChanged(object? sender, string key)
    {
        WorkAroundActionCellViewModel.Title = _mozartBetaFeedbackDictionaryHelper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.WorkAround, key);
        WorkAroundActionCellViewModel.Id = key;
        ShouldCheckIfFieldsHasBeenFilled();
    }

    /// <summary>
    /// Any text change re-runs the full validation rather than checking just the changed field.
    /// </summary>
    private void FormFieldViewPropertyChanged(object? sender, InputEventArgs e)
    {
        ShouldCheckIfFieldsHasBeenFilled();
    }

    #endregion

    #region Submission

    /// <summary>
    /// Builds the ticket from the current field values and sends it; logs are uploaded only when
    /// the ticket comes back with an Id. The loading scope is disposed when the method returns, so
    /// it covers every await, including the final dialog.
    /// </summary>
    private async void SendErrorReport()
    {
        // Set loading page
        using var loadingScope = PageLoader.CreateLoadingScope();
        this.UpdateLoadingPageWithText(FeatureResources.GeneralSubmittingFeedback, string.Empty);

        // The user's email fills both Submitter and UserEmail.
        var user = await _appManagers.Account.GetUserAsync();

        // In internal or debug builds the summary gets a fixed prefix before the title text. Radio
        // fields send the stored keys (the cell Ids), not the displayed titles. The timestamp is
        // local time formatted with the invariant culture.
        var centerCodeDto = new CenterCodeMozartDto
        {
            Summary = StaticBuildTypeManager.IsInternalOrDebug ? "[AppCenter] | " + this.TitleForBugViewModel?.Value : this.TitleForBugViewModel?.Value,
            Submitter = user.Email,
            UserEmail = user.Email,
            Timestamp = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture),
            StepsToReproduce = StepsToReproduceViewModel.Value,
            Feature = FeatureActionCellViewModel?.Id,
            Serial = _serialNumber,
            Product = ProductActionCellViewModel.Id,
            ExpectedBehaviour = ExpectedBehaviourViewModel.Value,
            ActualBehaviour = ActualBehaviourViewModel.Value,
            OccurrenceRate = OccurrenceRateActionCellViewModel.Id,
            WorkaroundYesNo = WorkAroundActionCellViewModel.Id,
            Workaround = WorkAroundViewModel.Value,
            UploadProductLogs = _uploadProductLogs ? "YES" : "NO",
            UploadAppLogs = _uploadAppLogs ? "YES" : "NO"
        };

        var result = await Repository.SendCenterCodeTicketForMozartAsync(centerCodeDto, AppConfiguration);

        // A null Id is treated as failure to create the ticket: no logs are uploaded and the
        // failure dialog is shown.
        if (result.Id != null)
        {
            var attachments = await CreateCenterCodeApplogsAttachmentsAsync();

            var productTicketId = result.Id;

            var resultAppLogs = await Repository.AttachAppLogsToCenterCodeForMozartAsync(attachments, AppConfiguration, productTicketId);

            if (!resultAppLogs)
            {
                _logger.Warn("App logs were not uploaded with CenterCode feedback.");
            }

            // Product log upload runs whether or not the app log attachment succeeded. Because
            // _product is nullable, null product info may be passed here.
            var resultProductLogs = await FeedbackManager.UploadLogsForSelectedProductAsync(_product?.ProductInfo);

            if (!resultProductLogs)
            {
                _logger.Warn("Product logs were not uploaded with CenterCode feedback.");
            }

            // Success needs only one of the two log uploads. Example: if app logs fail and product
            // logs succeed, two warnings are logged but the success dialog still shows and the
            // page navigates back; only when both results are false does the failure dialog
            // appear.
            if (!resultAppLogs && !resultProductLogs)
            {
                _logger.Warn("App Product and Product logs were not uploaded with CenterCode feedback.");
                await FailedToReportAsync();
                return;
            }

            await SuccessfullySubmittedFeedbackAsync();
            return;
        }

        _logger.Warn("CenterCode didn't return an id.");
        await FailedToReportAsync();
    }

    /// <summary>
    /// Collects log file paths from the platform logger factory, reads each file as text and
    /// re-encodes it as UTF-8 bytes. Each pass assigns CurrentAppLog again, so the returned object
    /// carries the last file in the enumeration. A null path list yields an empty Attachments and a
    /// warning; an empty list yields an empty Attachments without one.
    /// </summary>
    private async Task<Attachments> CreateCenterCodeApplogsAttachmentsAsync()
    {
        var filePaths = LoggerFactory.PlatformLoggerFactory.GetLogFilePaths()?.Select(x => x.Path);
        var attachments = new Attachments();

        if (filePaths != null)
        {
            foreach (var filePath in filePaths)
            {
                var fileBodyAsText = await FileSystem.ReadTextFromFileAsync(filePath);
                var fileName = Path.GetFileName(filePath);
                attachments.CurrentAppLog = new Attachment(System.Text.Encoding.UTF8.GetBytes(fileBodyAsText), fileName, filePath);
            }
        }
        else
        {
            _logger.Warn("No App Log files found.");
        }

        return attachments;
    }

    /// <summary>
    /// Navigates back only after the awaited message call completes. The failure path below does
    /// not navigate, so the user stays on the form with its fields still filled.
    /// </summary>
    private async Task SuccessfullySubmittedFeedbackAsync()
    {
        await _dialogService.ShowMessageAsync(FeatureResources.GeneralSubmittedFeedbackOk);
        _appServices.Navigation.GoBack();
    }

    private async Task FailedToReportAsync()
    {
        await _dialogService.ShowMessageAsync(FeatureResources.GeneralSubmittedFeedbackError);
    }

    /// <summary>
    /// The workaround choice is checked first: with no Id, the button is disabled without looking
    /// at the other fields. Otherwise seven fields (title, steps, expected, actual, product,
    /// feature and occurrence rate) must be non-empty, and the workaround's display value decides
    /// the rest. The workaround text is required only when that value equals GeneralYes.
    /// </summary>
    private void ShouldCheckIfFieldsHasBeenFilled()
    {
        if (string.IsNullOrEmpty(this.WorkAroundActionCellViewModel.Id))
        {
            this.FooterViewModel.Hero.IsEnabled = false;
            return;
        }

        var hasTitle = !string.IsNullOrEmpty(TitleForBugViewModel.Value);
        var hasSteps = !string.IsNullOrEmpty(this.StepsToReproduceViewModel.Value);
        var hasExpectedBehaviour = !string.IsNullOrEmpty(this.ExpectedBehaviourViewModel.Value);
        var hasActualBehaviour = !string.IsNullOrEmpty(this.ActualBehaviourViewModel.Value);
        var hasWorkAround = !string.IsNullOrEmpty(this.WorkAroundViewModel.Value);
        var hasProduct = !string.IsNullOrEmpty(this.ProductActionCellViewModel.Id);
        var hasFeature = !string.IsNullOrEmpty(this.FeatureActionCellViewModel.Id);
        var hasOccurenceRate = !string.IsNullOrEmpty(this.OccurrenceRateActionCellViewModel.Id);

        if (hasTitle && hasSteps && hasExpectedBehaviour && hasActualBehaviour && hasProduct && hasFeature && hasOccurenceRate)
        {
            // The comparison is against the display value, not the key, so it depends on the
            // helper's WorkAround values matching the localized Yes and No resources. Example:
            // with all seven fields filled, a value equal to GeneralYes and empty workaround text,
            // the button stays disabled; typing workaround text re-runs this check and enables it.
            // A value matching neither resource always disables the button.
            var workaroundId = _mozartBetaFeedbackDictionaryHelper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.WorkAround, this.WorkAroundActionCellViewModel.Id);

            if (workaroundId == FeatureResources.GeneralNo)
            {
                this.FooterViewModel.Hero.IsEnabled = true;
            }
            else if (workaroundId == FeatureResources.GeneralYes && hasWorkAround)
            {
                this.FooterViewModel.Hero.IsEnabled = true;
            }
            else
            {
                this.FooterViewModel.Hero.IsEnabled = false;
            }
        }
        else
        {
            this.FooterViewModel.Hero.IsEnabled = false;
        }
    }

    #endregion
        
    #endregion
}
