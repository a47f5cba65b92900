/*
 * Applies a chosen shape design to a product during setup, taking one of two paths. For products
 * whose software is JalnoRoShape and that expose an output, it writes the design token to the
 * output, reassigns speaker roles in the active speaker group, turns on force-on mode, fetches the
 * shape asset, saves a device cloud setting and registers the design in the cloud. Every other
 * product is handed to the configuration loader. The task passes itself to the loader as the
 * callback, and the loader reports progress, errors and the outcome through its methods.
 */
using OneApp.Dratedex.Interfaces;
using OneApp.Core.Enums.JalnoRoShape;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;
using OneApp.Utilities.Messaging;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Cloud;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation
{
    public class LoadShapeConfigurationTask : SetupTask<bool>, IShapeConfigurationCallback
    {
        /// <summary>
        /// Used only on the loader path, to obtain the soundwall interface for the product.
        /// </summary>
        private readonly IJalnoRoShapeManager _jalnoRoShapeManager;
        private readonly IConfigurationLoader _configurationLoader;
        private readonly IRepository _repository;
        /// <summary>
        /// Being Lazy, the asset manager is resolved only when the shape-software path fetches an
        /// asset.
        /// </summary>
        private readonly Lazy<IAssetManager> _assetManager;

        /// <summary>
        /// Set by Succeeded and cleared by both failure callbacks; read only on the loader path
        /// after the loader returns.
        /// </summary>
        private bool _succeeded;
        /// <summary>
        /// Set only by FailedFatally and never cleared within this class.
        /// </summary>
        private bool _failed;

        public LoadShapeConfigurationTask(IJalnoRoShapeManager jalnoRoShapeManager, IConfigurationLoader configurationLoader, IAppLoader appLoader,
            IRepository repository,
            Lazy<IAssetManager> assetManager) : base(appLoader)
        {
            _jalnoRoShapeManager = jalnoRoShapeManager;
            _configurationLoader = configurationLoader;
            _repository = repository;
            _assetManager = assetManager;
        }

        /// <summary>
        /// Callback for a recoverable failure: it records the message as the task's error and then
        /// throws SetupTaskException out of the callback, so the exception surfaces in whatever
        /// invoked it.
        /// </summary>
        public void Failed(string failureMessage)
        {
            _succeeded = false;
            ErrorMessage = new ErrorMessageBlock(failureMessage);
            throw new SetupTaskException(failureMessage);
        }

        /// <summary>
        /// Like Failed, but it also marks the run as fatal, and only the bullet block's MainText
        /// becomes the error and exception message.
        /// </summary>
        public void FailedFatally(BulletMessageBlock failureMessage)
        {
            _succeeded = false;
            _failed = true;
            ErrorMessage = new ErrorMessageBlock(failureMessage.MainText);
            throw new SetupTaskException(failureMessage.MainText);
        }

        public void Succeeded()
        {
            _succeeded = true;
        }

        /// <summary>
        /// Implemented explicitly because the task already has a ProgressMessage member with the
        /// same name; this forwards the loader's text into that member.
        /// </summary>
        void IShapeConfigurationCallback.ProgressMessage(string progressMessage)
        {
            ProgressMessage = new MessageBlock(progressMessage);
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            IProduct productToConfigure = parameters.Product;

            var shapeConfiguration = parameters.JalnoRoShapeInfo.ShapeConfiguration;
            var designToken = parameters.JalnoRoShapeInfo.DesignToken;

            // A product without an output takes the loader path even when its software is
            // JalnoRoShape.
            if (productToConfigure.ProductType.ProductSoftware == ProductSoftware.JalnoRoShape && productToConfigure.Output != null)
            {
                // Configure shape
                ShapeConfig shapeConfig = new ShapeConfig();
                shapeConfig.DesignId = designToken;

                await productToConfigure.Output.SetJalnoroShapeConfigAsync(shapeConfig);

                var speakerGroupInfo = await productToConfigure.SpeakerGroup.GetActiveSpeakerGroupAsync();
                // With no active group, an empty id is used both for the item lookup and for the
                // later list update.
                var guid = speakerGroupInfo?.Id.ToString() ?? string.Empty;
                var speakerGroup = await productToConfigure.SpeakerGroup.GetSpeakerGroupItemAsync(guid);

                // Update left and right speaker first to prevent left -> right swap if that is the order that shape provides
                var left = speakerGroup?.Items?.Where(x => x.Id == "pl1l").FirstOrDefault();
                var right = speakerGroup?.Items?.Where(x => x.Id == "pl1r").FirstOrDefault();
                var shapeLeft = speakerGroup?.Items?.Where(x => x.Id == "shape_l").FirstOrDefault();
                var shapeRight = speakerGroup?.Items?.Where(x => x.Id == "shape_r").FirstOrDefault();

                List<Task> tasks = new List<Task>();
                
                List<SpeakerItem> speakers = new List<SpeakerItem>();
                // Fixed-pair members switch to the Speaker role only when their Type is "Other";
                // any other member is left out of the update. If nothing matches, an empty list is
                // still sent.
                if (left?.Type == "Other")
                {
                    left.Role = SpeakerGroupMemberRole.Speaker;
                    speakers.Add(left);
                }
                if (right?.Type == "Other")
                {
                    right.Role = SpeakerGroupMemberRole.Speaker;
                    speakers.Add(right);
                }

                // shapeLeft and shapeRight are only updated when the group contains the
                // "shape_l" or "shape_r" items.
                if (shapeLeft != null)
                {
                    shapeLeft.Role = SpeakerGroupMemberRole.LeftShapeSpeaker;
                    speakers.Add(shapeLeft);
                }

                if (shapeRight != null)
                {
                    shapeRight.Role = SpeakerGroupMemberRole.RightShapeSpeaker;
                    speakers.Add(shapeRight);
                }

                // Both device updates start here but are awaited only after the asset fetch and
                // the cloud save, so they run alongside them; a failure in either surfaces at
                // Task.WhenAll.
                tasks.Add(productToConfigure.SpeakerGroup.UpdateSpeakerGroupItemListAsync(guid, speakers));

                tasks.Add(productToConfigure.Output.UpdateForceOnModeAsync(true));

                await _assetManager.Value.FetchProductShapeAssetAsync(productToConfigure.ProductInfo, shapeConfiguration);
                var deviceCloudConfiguration = productToConfigure.ProductInfo.GetDeviceCloudConfigurationOrDefault();
                // Replaces any existing ProductImages object rather than modifying it.
                deviceCloudConfiguration.ProductImages = new ProductImages { UseShapeImage = true };
                productToConfigure.ProductInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
                // Reads the configuration back from ProductInfo after the update, so the value
                // saved under the serial is the one ProductInfo now holds.
                await _repository.UpdateDeviceSetupAsync(productToConfigure.ProductInfo.Serial, productToConfigure.ProductInfo.DeviceCloudConfiguration);

                await Task.WhenAll(tasks);

                var shapeConfigurationSetResponse = await SetActiveConfigurationForProductInCloudAsync(productToConfigure, shapeConfiguration.Id, designToken);
                // A null or non-Ok cloud response only logs a warning, and the task still
                // completes.
                if(shapeConfigurationSetResponse?.Status != ShapeConfigurationAsignmentProductStatus.Ok)
                    _logger.Warn($"Design was not set in cloud for product: {productToConfigure.ProductInfo.FriendlyName}, configurationid: {shapeConfiguration.Id}, token: {designToken}");
            }
            else
            {
                var soundwallAdapter = await _jalnoRoShapeManager.GetSoundwallInterfaceAsync(productToConfigure);
                // The loader sets the flags and messages through Failed, FailedFatally, Succeeded
                // and ProgressMessage on this instance.
                await _configurationLoader.RunLoadConfigurationProcessAsync(productToConfigure, soundwallAdapter, shapeConfiguration, designToken, this, cancellationToken);

                // Throws only when both flags end up true, which requires Succeeded to be called
                // after FailedFatally during the run.
                if (_succeeded && _failed)
                {
                    throw new SetupTaskException("Failed to load shape configartion");
                }
            }
        }

        private Task<ShapeConfigurationAssignmentResult?> SetActiveConfigurationForProductInCloudAsync(IProduct productToConfigure, string shapeConfigurationId, string designToken)
        {
            return _repository.SetShapeConfigurationOnProductAsync(productToConfigure, shapeConfigurationId, designToken);
        }

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("LoadShapeConfigurationTask");
    }
}
