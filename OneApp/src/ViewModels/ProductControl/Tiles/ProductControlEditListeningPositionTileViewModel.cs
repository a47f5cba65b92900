/*
 * Drives a tile that opens the edit view for the product's active listening position. A press or a
 * long press reads the active speaker group from the product and navigates with the product serial
 * and that group's id. When no group or id is available, nothing happens.
 */
using Microsoft.Maui.Graphics;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Strings;
using System.Threading.Tasks;

namespace OneApp.ViewModels.ProductControl.Tiles
{
    public class ProductControlEditListeningPositionTileViewModel : ProductControlTileViewModel
    {
        #region Data
        private SpeakerGroupInfo _activeSpeakerGroup;
        #endregion

        #region Constructor
        public ProductControlEditListeningPositionTileViewModel(IProduct product, int columns = 2)
            : base(product, columns)
        {
            Title = FeatureResources.ProductControlRemoteSpeakerGroup;
            ImageTypeIcon = ImageType.RemoteSpeakerGroup;
        }
        #endregion

        #region Public methods
        public override void OnLoad()
        {
            base.OnLoad();
        }

        /// <summary>
        /// Long press and normal press lead to the same navigation.
        /// </summary>
        public override async void OnTileLongPressed()
        {
            await NavigateToSpeakerListView();
        }

        public override async void OnTilePressed(Rect? originBounds = null)
        {
            await NavigateToSpeakerListView();
        }
        #endregion

        #region Helper methods
        private async Task NavigateToSpeakerListView()
        {
            // The result is kept in a field, replacing the one from any earlier press.
            _activeSpeakerGroup = await Product.SpeakerGroup.GetActiveSpeakerGroupAsync();
            var activeSpeakerGroupId = _activeSpeakerGroup?.Id;
            // A null group or an empty id skips navigation, so the press has no visible effect.
            if (!string.IsNullOrEmpty(activeSpeakerGroupId))
            {
                AppServices.Navigation.NavigateToListeningPositionSingleEdit(Product.ProductInfo.Serial, activeSpeakerGroupId);
            }
        }
        #endregion
    }
}
