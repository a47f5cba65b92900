/*
 * Toggles the microphone mute on a portable product and shows the mute state through the tile's
 * icon and colour. The icon is refreshed on load, after a press, when the product comes online and
 * on each MicrophoneInfoChanged event while loaded. For a product that is not portable, IsMuted is
 * false, so the unmuted icon shows and a press changes nothing.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Microphone;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Styles;
using OneApp.Strings;
using Microsoft.Maui.Graphics;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlMicrophoneTileViewModel : ProductControlTileViewModel
{
    public ProductControlMicrophoneTileViewModel(IProduct product, int columns = 1) : base(product, columns)
    {
        IsActive = false;
        FontImage = FontImageEnum.MicPauseCircle;
        Title = FeatureResources.GeneralMicrophoneLabel;
    }

    /// <summary>
    /// False for any product that is not an IPortableProduct.
    /// </summary>
    private bool IsMuted => Product is IPortableProduct portableProduct && portableProduct.Microphone.CurrentMicrophoneInfo.IsMuted;

    public override void OnLoad()
    {
        base.OnLoad();

        UpdateIcon();

        if (Product is IPortableProduct portableProduct && portableProduct.Microphone is { } microphone)
        {
            // Removing before adding keeps a repeated OnLoad from attaching the handler twice.
            microphone.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
            microphone.MicrophoneInfoChanged += OnMicrophoneInfoChanged;
            // Called once directly so the icon matches the current state before any event arrives.
            OnMicrophoneInfoChanged(this, microphone.CurrentMicrophoneInfo);
        }
    }

    public override void OnUnload()
    {
        base.OnUnload();

        if (Product is IPortableProduct portableProduct && portableProduct.Microphone is { } microphone)
        {
            microphone.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
        }
    }

    public override async void OnTilePressed(Rect? originBounds = null)
    {
        base.OnTilePressed();
        await ToggleMicMuteAsync();
        UpdateIcon();
    }

    public override void OnProductChangedToOnline()
    {
        base.OnProductChangedToOnline();
        UpdateIcon();
    }

    private void OnMicrophoneInfoChanged(object sender, MicrophoneInfo e)
    {
        UpdateIcon();
    }

    private async Task ToggleMicMuteAsync()
    {
        if (Product is IPortableProduct portableProduct)
        {
            // Passes the state read before the call; the icon is refreshed afterwards by
            // OnTilePressed and by the change event.
            await portableProduct.Microphone.MuteOrUnmuteMicrophoneAsync(IsMuted);
        }
    }

    private void UpdateIcon()
    {
        // Muted shows the unmute icon in warning red; unmuted shows the mute icon in black.
        FontImage = IsMuted ? FontImageEnum.MuteToUnmute : FontImageEnum.UnmuteToMute;
        FontImageColor = IsMuted ? RalvinexColors.WarningRed : RalvinexColors.RalvinexBlack;
    }
}
