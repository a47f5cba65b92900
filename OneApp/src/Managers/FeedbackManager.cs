/*
 * Collects user feedback, NPS answers and error reports and sends them to the cloud, optionally
 * starting device log uploads first. Feedback emails go through SendFeedbackEmailAsync: the title
 * is cut from the question, logs for the chosen product are uploaded, and a snapshot of device,
 * product and DLNA state is built and submitted through the support gateway. Error reports get a
 * fresh session key that ties the report to any log uploads started under it. Every public send
 * method catches all exceptions, logs them and returns false.
 */
using Environment = System.Environment;
using OneApp.Application.Managers;
using OneApp.Cloud;
using OneApp.Core.Enums.Feedback;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Models;
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Support;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Data.Mail;
using OneApp.Core.Interfaces.Providers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Logging;

namespace OneApp.Managers;

public class FeedbackManager : IFeedbackManager
{
    /// <summary>
    /// Maximum number of characters taken from the start of the question to form the title, counted
    /// before line breaks are removed.
    /// </summary>
    private const int SubjectLength = 80;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("FeedbackManager");
    /// <summary>
    /// All dependencies are Lazy, so none is resolved until a method first reads its Value; the
    /// constructor only stores the wrappers.
    /// </summary>
    private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
    private readonly Lazy<IAppConfiguration> _appConfiguration;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IDlnaServerManager> _dlnaServerManager;
    private readonly Lazy<ILanguageProvider> _languageProvider;
    private readonly Lazy<ISupportGateway> _supportGateway;
    private readonly Lazy<IRepository> _repository;

    public string EmailToAddress { get; set; }

    private IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProvider.Value;
    private IProductList ProductList => _productList.Value;
    private IAppConfiguration AppConfiguration => _appConfiguration.Value;
    private IDlnaServerManager DlnaServerManager => _dlnaServerManager.Value;
    private ILanguageProvider LanguageProvider => _languageProvider.Value;
    private ISupportGateway SupportGateway => _supportGateway.Value;

    public FeedbackManager(
        Lazy<IDeviceInfoProvider> deviceInfoProvider,
        Lazy<IAppConfiguration> appConfiguration,
        Lazy<IProductList> productList,
        Lazy<IDlnaServerManager> dlnaServerManager,
        Lazy<ILanguageProvider> languageProvider,
        Lazy<ISupportGateway> supportGateway,
        Lazy<IRepository> repository)
    {
        _deviceInfoProvider = deviceInfoProvider;
        _appConfiguration = appConfiguration;
        _productList = productList;
        _dlnaServerManager = dlnaServerManager;
        _languageProvider = languageProvider;
        _supportGateway = supportGateway;
        _repository = repository;
    }

    public async Task<bool> GetShouldRequestNPSFeedbackAsync(string serialNumber, string softwareVersion)
    {
        try
        {
            // The repository returns a flag and an error message together; a non-empty message is
            // only logged and the flag is still returned.
            var (shouldRequestFeedback, errorMessage) = await _repository.Value.GetShouldRequestNPSFeedbackAsync(serialNumber, softwareVersion);
            if (!string.IsNullOrEmpty(errorMessage))
                _logger.Error($"failed uploading zipped app logs to cloud. Reason is {errorMessage}");

            return shouldRequestFeedback;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to request show feedback");
        }

        // Reached only after an exception, so a failed check means feedback is not requested.
        return false;
    }

    public async Task<bool> SendProductNPSFeedbackAsync(RegisterNPSFeedback feedback)
    {
        try
        {
            return await _repository.Value.RegisterNPSFeedbackForProductAsync(feedback);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to send feedback");
        }

        return false;
    }

    public async Task<bool> SendFeedbackEmailAsync(UserFeedback feedback)
    {
        try
        {
            // A null Question throws here, and the catch below turns that into a false result.
            feedback.Title = GetSubjectFromBody(feedback.Question);
            var shouldUploadLogs = false;
            if (feedback.SelectedProduct != null)
            {
                // Upload and submission share the session key, so the submitted feedback can be
                // matched to the uploaded logs.
                shouldUploadLogs = await UploadLogsForSelectedProductAsync(feedback.SelectedProduct, feedback.SessionKey);
            }

            // DidSubmitLogs reports whether the upload call returned true, not whether the logs
            // arrived.
            var feedbackGenerateContent = GenerateFeedbackContent(feedback, feedback.SessionKey, shouldUploadLogs);
            return await SupportGateway.SubmitFeedbackAsync(feedbackGenerateContent);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to send feedback");
        }

        return false;
    }

    public async Task<bool> SendErrorAsync(string errorDescription, bool uploadProductLogs)
    {
        try
        {
            // A new key per report links this report to the log uploads started below.
            var sessionKey = SessionKeyUtil.BuildSessionKey();
            // One snapshot of the products is used both for the uploads and the report, so both
            // cover the same devices even if the list changes meanwhile.
            List<IProduct> productList = ProductList.OrderedProducts.ToList();
            if (uploadProductLogs)
            {
                // The uploads are started but not awaited, so the report is registered without
                // waiting for them; upload failures only produce a warning tagged with the session
                // key.
                BackgroundTask.RunNonBlocking(StartUploadAllProductLogsAsync(productList, sessionKey),
                    exc => _logger.Warn(exc, "Failed to upload product logs for session: " + sessionKey + ", Message:" + exc.Message));
            }
            return await RegisterErrorAsync(errorDescription, sessionKey, productList); ;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to send error report");
        }

        return false;
    }

    /// <summary>
    /// Method to upload logs for a selected product
    /// </summary>
    /// <param name="selectedProduct">The product for which to upload logs</param>
    /// <param name="sessionKey">The session key.</param>
    /// <returns>True if logs were uploaded, false otherwise</returns>
    public async Task<bool> UploadLogsForSelectedProductAsync(ProductInfo selectedProduct,string sessionKey = null)
    {
        // When no product resolves for the given id, nothing is uploaded and false is returned.
        var product = ProductList.ResolveByJabberId(selectedProduct?.JabberId);

        if (product != null)
        {
            _logger.Info($"Started upload of device logs for {selectedProduct.JabberId}");
            // Returns the product's own upload result, so true means the device accepted the
            // request.
            return await product.Logging.StartManualLogUploadAsync(sessionKey);
        }

        return false;
    }

    private CloudApiRegisterFeedbackModel GenerateFeedbackContent(UserFeedback feedback, string sessionId, bool didSubmitLogs)
    {
        // Each server becomes one bracketed entry such as "[uuid-Kitchen-Maker (reachable)]", and
        // the entries are joined with commas below.
        var dlnaServers = DlnaServerManager.KnownDlnaServers
            .Select(d => $"[{d.Udn}-{d.FriendlyName}-{d.ManufacturerName} ({(d.IsReachable ? "reachable" : "unreachable")})]");

        // When no product matches the selected id, selectedProduct stays null, so SelectedProduct
        // is null and IsAppFeedback becomes true.
        var selectedProduct = ProductList.Products.FirstOrDefault(x => x.ProductInfo.Id == feedback.SelectedProduct?.Id);

        return new CloudApiRegisterFeedbackModel
        {
            SessionId = sessionId,
            DeviceInfo = DeviceInfoProvider.GetDeviceInfoAsString(),
            DeviceOs = DeviceInfoProvider.OSVersion,
            DeviceLanguage = LanguageProvider.DeviceLanguage,
            PhoneId = DeviceInfoProvider.DeviceId,
            SoftwareVersion = DeviceInfoProvider.BuildVersionNumber,
            ReleaseInfo = DeviceInfoProvider.Release + " " + (AppConfiguration.AppEnvironment == AppEnvironment.Live ? AppConfiguration.AppEnvironment.ToString() : string.Empty),
            ProductsInfo = ProductList.Products.Select(GenerateProductFeedbackModel).ToList(),
            DlnaServersInfo = string.Join(",", dlnaServers),
            UserTitle = feedback.Title,
            UserMessage = feedback.Question,
            SelectedProduct = GenerateProductFeedbackModel(selectedProduct),
            FeedbackType = feedback.Category,
            DidSubmitLogs = didSubmitLogs,
            IsAppFeedback = selectedProduct is null
        };
    }

    private CloudApiRegisterFeedbackProductModel GenerateProductFeedbackModel(IProduct product)
    {
        // Returns null for a missing product, which becomes the empty SelectedProduct in the
        // feedback model.
        if (product is null) return null;

        return new CloudApiRegisterFeedbackProductModel
        {
            FriendlyName = product.FriendlyName,
            IpAddress = product.IpAddress,
            SerialNumber = product.ProductInfo.Serial,
            SoftwareVersion = product.ProductInfo.SoftwareVersion,
            TypeNumber = product.ProductInfo.TypeNumber,
            ProductType = product.ProductType.DisplayName,
            IsConnected = product.IsConnected,
            IsReachable = product.IsReachable,
            IsPartOfIntegratedSetup = product.IntegratedSetup?.IsPartOfIntegratedSetup ?? false,
        };
    }

    private async Task<bool> RegisterErrorAsync(string userDescription, string sessionKey, IEnumerable<IProduct> products)
    {
        // Only product type and serial are sent per product, so the report stays small compared
        // with the feedback model.
        var errorData = new ErrorReportData
        {
            SessionKey = sessionKey,
            Description = userDescription,
            Products = products?.Select(p => new ErrorReportProductData()
            {
                ProductType = p.ProductType.DisplayName,
                SerialNumber = p.ProductInfo.Serial
            }).ToArray()
        };
        
        return await SupportGateway.SubmitErrorAsync(errorData);
    }

    private string GetSubjectFromBody(string body)
    {
        // A 100-character question keeps its first 80 characters; line breaks are then removed, so
        // the title can be shorter than 80.
        var subject = body.Length > SubjectLength ? body.Substring(0, SubjectLength) : body;
        return subject.Replace(Environment.NewLine, string.Empty);
    }

    private async Task StartUploadAllProductLogsAsync(List<IProduct> products, string sessionKey)
    {
        foreach (var product in products)
        {
            // Uploads run one after another, and an exception stops the remaining products from
            // uploading.
            await product.Logging.StartManualLogUploadAsync(sessionKey);
        }
    }
}
