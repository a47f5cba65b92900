/*
 * Applies the room compensation placement chosen in the task parameter to the product. It stores
 * the placement in the product info, switches the tone touch preset to the optimal one and
 * publishes an analytics message for the placement. Only during setup does it also save the
 * updated product info through the product list.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound
{
    public class SetRoomCompensationPlacementOnProductInfoTask : SetupTask<bool>
    {
        /// <summary>
        /// Dependencies are held as Lazy values and resolved on first use, through the properties
        /// or through Value.
        /// </summary>
        private readonly Lazy<ITinyMessengerHub> _messengerHub;

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        private readonly Lazy<IProductList> _productList;

        private IProductList ProductList => _productList.Value;

        private readonly Lazy<IToneTouchManager> _tonetouchManager;

        public SetRoomCompensationPlacementOnProductInfoTask(Lazy<ITinyMessengerHub> messengerHub, Lazy<IProductList> productList, Lazy<IToneTouchManager> tonetouchManager, IAppLoader appLoader)
            : base(appLoader)
        {
            _messengerHub = messengerHub;
            _productList = productList;
            _tonetouchManager = tonetouchManager;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var placementParameter = this.GetParameter<RoomCompensationPlacementParameter>(executionContext);

            if (parameters.Product == null)
            {
                // Without a product, nothing is changed or published.
                return;
            }

            parameters.Product.ProductInfo.Placement = placementParameter.Placement;

            // When changing speaker placement, corresponding active preset will be optimal setting
            var presets = await _tonetouchManager.Value.GetPresetsAsync(parameters.Product, false, true);
            // The optimal preset is matched by Id; when no such preset exists or presets is null,
            // the selected preset stays as it was.
            var activePreset = presets?.FirstOrDefault(x => x.Id == ToneTouchHelper.OptimalDisplayName);
            if (activePreset != null)
            {
                await _tonetouchManager.Value.SetSelectedPresetAsync(parameters.Product, activePreset);
            }

            // Drives both the analytics messages and whether the change is saved below.
            var isInSetup = parameters.StartType == SetupStartType.FromSetup;

            // Only Free and WallCorner publish a message; any other placement value publishes
            // nothing.
            switch (placementParameter.Placement)
            {
                case RoomCompensationPlacement.Free:
                    {
                        MessengerHub.Publish(RoomCompensationAnalyticsMessageBase.Free(false, isInSetup, parameters.ProductInfo));
                    }

                    break;
                case RoomCompensationPlacement.WallCorner:
                    {
                        MessengerHub.Publish(RoomCompensationAnalyticsMessageBase.NearWall(false, isInSetup, parameters.ProductInfo));
                    }

                    break;
            }

            // Outside setup, the placement is only changed on the in-memory product info here.
            if (isInSetup)
            {
                await ProductList.UpdateProductInfoAsync(parameters.Product.ProductInfo);
            }
        }
    }
}
