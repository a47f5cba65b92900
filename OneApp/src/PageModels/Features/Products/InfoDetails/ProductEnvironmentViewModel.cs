/*
 * Lets a user move a product, and any stereo-pair secondaries, to another backend environment and
 * reboot it. Initialisation resolves the product from the jabber id parameter and reads its
 * current environment. For products that support stereo pairs it also reads the secondaries'
 * environments into the explanation text. It then builds three radio options with the current
 * environment preselected. The footer's Save button runs SaveOption. Saving switches and reboots
 * each secondary first, then does the same for the primary product. It returns to the main tab
 * only when the primary accepts the reboot.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails;

public class ProductEnvironmentViewModel : ListArchetypeViewModel
{
    public const string JabberIdKey = "JabberIdKey";
    /// <summary>
    /// A single logger shared by all instances, used to trace environment reads, changes and reboot
    /// results.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductEnvironmentViewModel");

    /// <summary>
    /// Each service is wrapped in Lazy and reached through the private properties below, so it is
    /// created on first use.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IProductList> _productManager;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
    private IProduct? _product;

    public BodyTextViewModel ExplanationText { get; } = new BodyTextViewModel();

    public ProductEnvironmentViewModel(
        Lazy<INavigationService> navigationService,
        Lazy<IProductList> productManager,
        Lazy<INotificationManager> notificationManager,
        Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager)
    {
        PageTitle = "Product Environment";
        _navigationService = navigationService;
        _productManager = productManager;
        _notificationManager = notificationManager;
        _speakerLinkGroupManager = speakerLinkGroupManager;
        ListArchetypeType = ListArchetypeTypesEnum.LargeRadio;
        SaveOptionCommand = new RelayCommand(SaveOption);
        // The Save button is wired to SaveOptionCommand here. UpdateCanSave later toggles its
        // IsEnabled as the radio selection changes.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(PrimaryButtonText, SaveOptionCommand);
        // The extension turns each [break] token into a newline, so the literal gives paragraph
        // gaps.
        ExplanationText.Text = "When you press Save, the product will change its environment, and reboot.[break][break]You will be navigated to the home screen[break][break]If you factory reset the product, it will connect back to the Live environment.[break][break]If the product is in a stereo pair, the stereo pair might break".ReplaceBreakKeywordsWithNewLines();
    }

    public RelayCommand SaveOptionCommand { get; }

    public string PrimaryButtonText => FeatureResources.GeneralSave;

    private IProductList ProductManager => _productManager.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private INotificationManager NotificationManager => _notificationManager.Value;

    private ISpeakerLinkGroupManager SpeakerLinkGroupManager => _speakerLinkGroupManager.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key is passed on as an empty string, and ResolveByJabberId decides what that
        // yields.
        var jabberId = parameters.TryGetValue(JabberIdKey, out var paramId) ? paramId : string.Empty;
        _product = ProductManager.ResolveByJabberId(jabberId);

        // Covers both an unresolved product and one without TroubleShooting. Either case shows an
        // error and leaves the page.
        if (_product?.TroubleShooting is not null)
        {
            var productEnvironment = await _product.TroubleShooting.GetProductEnvironmentAsync();
            _logger.Info($"Product {_product.FriendlyName} is pointing to {productEnvironment}");

            // The comparison with true treats a null ProductType as unsupported.
            if (_product.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair is true)
            {
                var secondaries = await SpeakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                var secondariesEnvironments = new List<string>();

                if (secondaries?.Any() == true)
                {
                    foreach (var secondary in secondaries)
                    {
                        if (secondary.TroubleShooting != null)
                        {
                            var secondaryEnv = await secondary.TroubleShooting.GetProductEnvironmentAsync();

                            // The pattern match skips a null ToString result, so only readable
                            // environments are listed.
                            if (secondaryEnv.ToString() is string secondaryEnvString)
                            {
                                secondariesEnvironments.Add(secondaryEnvString);
                            }
                        }
                    }

                    // The count is of all secondaries, but the list holds only the ones whose
                    // environment was read. For example, with two secondaries where only one has
                    // TroubleShooting reporting Live, the text reads "Number of secondaries: 2
                    // pointing to Live".
                    ExplanationText.Text += $"[break][break]Number of secondaries: {secondaries.Count} pointing to {string.Join(", ", secondariesEnvironments)}".ReplaceBreakKeywordsWithNewLines();
                }
            }

            // When the environment cannot be read, no radio list is built and the explanation text
            // is replaced with an error message.
            if (productEnvironment is not null)
            {
                // Each option is preselected when it equals the current environment. Its ItemData
                // holds the enum value that saving sends to the product.
                RadioList = new RadioGroupViewModel("Environments", null, null)
                {
                    new RadioActionCellViewModel("Live", "Live<br><b>cloud.vendor.example</b><br>PHC <b>phc.vendor.example</b>", productEnvironment == ProductEnvironment.Live, ProductEnvironment.Live) { IsMultiline = true, TextType = Microsoft.Maui.TextType.Html },
                    new RadioActionCellViewModel("Integration", "Integration<br><b>int-cloud.vendor.example</b><br>PHC <b>int-phc.vendor.example</b>", productEnvironment == ProductEnvironment.Integration, ProductEnvironment.Integration) { IsMultiline = true, TextType = Microsoft.Maui.TextType.Html },
                    new RadioActionCellViewModel("Development", "Development<br><b>dev-cloud.vendor.example</b><br>PHC <b>dev-phc.vendor.example</b>", productEnvironment == ProductEnvironment.Development, ProductEnvironment.Development) { IsMultiline = true, TextType = Microsoft.Maui.TextType.Html }
                };

                // Any change of selection recomputes whether Save is enabled.
                RadioList.RadioSelectionHasChanged += (_, _) => UpdateCanSave();
            }
            else
            {
                ExplanationText.Text = "Something went wrong reading the current product's endpoint";
            }
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage("Something went wrong with your product", NotificationType.Error));
            NavigationService.GoBack();
        }
    }

    /// <summary>
    /// Takes the first checked option, or null when none is checked. A null option makes
    /// SetProductEnvironmentAsync skip every secondary and report an error.
    /// </summary>
    private void SaveOption()
    {
        var option = RadioList.FirstOrDefault(item => item.Value);

        SetProductEnvironmentAsync(option);
    }

    /// <summary>
    /// The loading scope covers every await, including all secondaries. Secondaries are changed
    /// before the primary, and a failed secondary only shows a notification; it does not stop the
    /// primary from being changed.
    /// </summary>
    private async void SetProductEnvironmentAsync(RadioActionCellViewModel? option)
    {
        using (PageLoader.CreateLoadingScope())
        {
            if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsMozartStereoPair is true)
            {
                bool secondariesResult = false;
                // Secondaries are fetched again here rather than reused from initialisation.
                var secondaries = await SpeakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);

                if (secondaries != null && secondaries.Any())
                {
                    foreach (var secondary in secondaries)
                    {
                        if (secondary.TroubleShooting != null && option?.ItemData != null)
                        {
                            // ItemData that is not a ProductEnvironment falls back to Live.
                            secondariesResult = await secondary.TroubleShooting.SetProductEnvironmentAsync(option.ItemData is ProductEnvironment ? (ProductEnvironment)option.ItemData : ProductEnvironment.Live);

                            _logger.Info($"Secondary {secondary.FriendlyName} has changed its environment to {option.ItemData} with result {secondariesResult}");

                            // A secondary reboots only when its change succeeded and it exposes
                            // Power. A successful change without Power still takes the error
                            // branch below.
                            if (secondariesResult && secondary.Power != null)
                            {
                                var rebootResult = await secondary.Power.EnterRebootAsync();

                                if (rebootResult)
                                {
                                    _logger.Info($"Product {secondary.FriendlyName} should be rebooting");
                                }
                                else
                                {
                                    _logger.Info($"Secondary {secondary.FriendlyName} did not want to reboot");
                                }
                            }
                            else
                            {
                                NotificationManager.ShowNotification(new NotificationMessage("Product environment not changed on one of the secondaries", NotificationType.Error));
                            }
                        }
                    }
                }
            }

            // Also reached with a null option or product, which shows an error and goes back.
            if (_product?.TroubleShooting is not null && option?.ItemData is not null)
            {
                var result = await _product.TroubleShooting.SetProductEnvironmentAsync(option.ItemData is ProductEnvironment ? (ProductEnvironment)option.ItemData : ProductEnvironment.Live);
                _logger.Info($"Product {_product.FriendlyName} has changed its environment to {option.ItemData} with result {result}");

                // A failed change and a missing Power object give the same "not changed" message.
                if (result && _product.Power != null)
                {
                    var rebootResult = await _product.Power.EnterRebootAsync();
                    _logger.Info($"Product {_product.FriendlyName} is should be rebooting with result {rebootResult}");

                    if (rebootResult)
                    {
                        NotificationManager.ShowNotification(new NotificationMessage($"Changed product environment to {option.ItemData}", NotificationType.Success));
                        // Main-tab navigation without history happens only after the primary
                        // accepts the reboot. A refused reboot keeps the user on this page.
                        NavigationService.NavigateToMainTabNoHistory();
                    }
                    else
                    {
                        NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TroubleshootNotificationMessageRebootFailed, NotificationType.Error));
                    }
                }
                else
                {
                    NotificationManager.ShowNotification(new NotificationMessage("Product environment not changed", NotificationType.Error));
                }
            }
            else
            {
                NotificationManager.ShowNotification(new NotificationMessage("Something went wrong with your product", NotificationType.Error));
                NavigationService.GoBack();
            }
        }
    }

    private void UpdateCanSave()
    {
        // Enables Save only while at least one radio option is checked.
        FooterViewModel.Primary.IsEnabled = RadioList.Any(x => x.Value);
    }
}
