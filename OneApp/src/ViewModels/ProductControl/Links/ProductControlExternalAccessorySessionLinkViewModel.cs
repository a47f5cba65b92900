/*
 * Invisible link that ties an external accessory protocol session to the link's lifetime. Loading
 * starts the session, and two seconds later a background task sends bytes through the service.
 * Unloading stops the session.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Helpers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlExternalAccessorySessionLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlExternalAccessorySessionLinkViewModel));
        private readonly IExternalAccessoryService _externalAccessoryService;

        public ProductControlExternalAccessorySessionLinkViewModel(IProduct product) : base(string.Empty, product)
        {
            _externalAccessoryService = ServiceHelper.GetService<IExternalAccessoryService>();
            // Hidden and given an empty title, so the link matters only for its load and unload
            // hooks.
            IsVisible = false;
        }

        public override void OnLoad()
        {
            _logger.Debug(() => $"Trying to start external accessory protocol session");
            _externalAccessoryService.StartExternalAccessoryProtocolSession();
            _logger.Debug(() => $"Done trying to start the session");

            // The task is neither awaited nor stored, so OnLoad returns at once and OnUnload has
            // no handle to it.
            Task.Run(async () =>
            {
                _logger.Debug(() => $"Delaying sending bytes");
                await Task.Delay(2000);
                _logger.Debug(() => $"Sending bytes");
                _externalAccessoryService.SendBytes();
                _logger.Debug(() => $"Done sending bytes");
            });

            base.OnLoad();
        }

        public override void OnUnload()
        {
            _logger.Debug(() => $"Stopping external accessory session");
            _externalAccessoryService.StopExternalAccessoryProtocolSession();
            base.OnUnload();
        }
    }
}
