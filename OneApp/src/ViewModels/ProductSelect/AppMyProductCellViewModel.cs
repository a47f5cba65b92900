/*
 * Presents a product as a selectable cell and keeps its connection, playback and info fields in
 * step with the product. The constructor copies a snapshot of the product's state. Load attaches
 * reachability and info-update handlers and subscribes to the playback state stream, and Unload
 * detaches them and disposes the subscriptions, so each Load needs a matching Unload. The cell
 * shows as playing only while the product is connected.
 */
using System.Windows.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.ViewModels.ProductSelect
{
    public class AppMyProductCellViewModel : MyProductCellViewModel
    {
        private readonly IProduct _product;

        public AppMyProductCellViewModel(IProduct product, ICommand tappedCommand) : base(product.ProductInfo)
        {
            _product = product;

            ImageType = ProductImageType.ProductNoBackground;
            IsPlaying = product.IsPlaying;
            IsConnected = product.IsConnected;
            IsPortableProduct = product.IsPortableProduct;
            TapCommand = tappedCommand;
        }

        public void Load()
        {
            _product.IsReachableChanged += OnIsConnectedChanged;
            _product.ProductInfo.OnProductUpdated += OnProductUpdated;
            
            Disposables.Add(_product.NewPlayback.PlaybackStateBehavior.Subscribe(PlaybackStateChanged));
        }

        public void Unload()
        {
            _product.IsReachableChanged -= OnIsConnectedChanged;
            _product.ProductInfo.OnProductUpdated -= OnProductUpdated;

            Disposables.ForEach(x => x.Dispose());
            Disposables.Clear();
        }

        private void OnIsConnectedChanged(object sender, Core.Events.ProductEventArgs e)
        {
            IsConnected = _product.IsConnected;
            // A reachability change also re-evaluates playing with the latest playback value,
            // because playing depends on the connection.
            SetPlaybackState(_product.NewPlayback.PlaybackStateBehavior.Value);
        }
        
        private void OnProductUpdated(object sender, Core.Events.ProductInfoEventArgs args)
        {
            // Setting null first makes the next assignment a change from null, so a setter that
            // skips equal values still reports the same ProductInfo object.
            ProductInfo = null;
            ProductInfo = _product.ProductInfo;
        }
        
        private void PlaybackStateChanged(PlaybackState playbackState)
        {
            SetPlaybackState(playbackState);
        }

        private void SetPlaybackState(PlaybackState playbackState)
        {
            // The pattern binds before &&, so this is connected && (Playing or LoadingContent):
            // connected with LoadingContent gives true, and disconnected with Playing gives false.
            IsPlaying = _product.IsConnected && playbackState is PlaybackState.Playing or PlaybackState.LoadingContent;
        }
    }
}
