/*
 * Drives a three-option tile that picks a sound mode, where index 0, 1 and 2 stand for Background,
 * Stereo and Social. Products whose type capabilities report SupportsMozart go one way: their mode
 * is written and read as a directivity string through the scene manager and the shape status.
 * Other products go the other way: their modes come from the sound manager's sound-mode setup and
 * are activated by Id. The _isMozartSetup flag, fixed in the constructor, chooses the branch in
 * both SetSelected and OnInitialize. OnInitialize sets SelectedId and the message label from the
 * device before it calls the base initialization.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Sound;
using OneApp.Controls.Interfaces.ModelControllers;
using OneApp.Controls.Helpers;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Product.ProductControl.SoundMode;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlShapeSoundModesTileViewModel : ProductControlThreeButtonTileBaseViewModel
{
    /// <summary>
    /// Lazy, so the sound manager is resolved only when SoundManager is first read, and only the
    /// non-Mozart branches read it.
    /// </summary>
    private readonly Lazy<ISoundManager> _soundManager;
    /// <summary>
    /// Read once at construction. A change in the product's capabilities afterwards is not picked
    /// up.
    /// </summary>
    private readonly bool _isMozartSetup;
    /// <summary>
    /// Cache of the available modes, filled on the first non-Mozart selection. Because ??= is used,
    /// a null result is fetched again on the next selection.
    /// </summary>
    private List<SoundMode> _soundModes;

    [SuppressMessage("ReSharper", "JoinDeclarationAndInitializer")]
    public ProductControlShapeSoundModesTileViewModel(IProduct product, int columns = 2) : base(product, columns)
    {
        _isMozartSetup = product.ProductType.Capabilities.TypeCapabilities.SupportsMozart;
        _soundManager = ServiceHelper.GetService<Lazy<ISoundManager>>();
    }

    public override LottieAnimationTypes? FirstAnimation => LottieAnimationTypes.Tile_Switch100_LeftOption1;

    public override LottieAnimationTypes? SecondAnimation => LottieAnimationTypes.Tile_Switch100_LeftOption2;

    public override LottieAnimationTypes? ThirdAnimation => LottieAnimationTypes.Tile_Switch100_LeftOption3;

    private ISoundManager SoundManager => _soundManager.Value;

    /// <summary>
    /// The label is set before the device write is awaited, so the text changes even if the write
    /// fails. For example, i = 1 shows "Stereo" and maps to ProductSoundModesEnum.Stereo.
    /// </summary>
    public override async void SetSelected(int i)
    {
        base.SetSelected(i);

        MessageController?.SetMessage(ConvertDirectivityValueToText(i));

        if (_isMozartSetup)
        {
            // Any index other than the Stereo and Social matches falls back to "BandOnTheWall".
            // These are the same three strings that MozartDirectivityToId reads back.
            var type = IdToType(i) switch
            {
                ProductSoundModesEnum.Stereo => "Stereo",
                ProductSoundModesEnum.Social => "Following",
                _ => "BandOnTheWall",
            };
            await Product.SceneManager.SetDirectivityAsync("shape", type);
        }
        else
        {
            _soundModes ??= await SoundManager.GetSoundModeSetup(Product).GetAvailableSoundModesAsync();
            if (_soundModes != null)
            {
                var selectedSoundModeEnum = IdToType(i);
                foreach (var productSoundModeItem in _soundModes)
                {
                    // Each mode's Name must parse as an enum name. Names that don't parse are
                    // skipped, and every item that matches gets its own SetActiveSoundModeAsync
                    // call with its Id as a string.
                    if (Enum.TryParse<ProductSoundModesEnum>(productSoundModeItem.Name, out var productSoundMode) &&
                        productSoundMode == selectedSoundModeEnum)
                    {
                        await SoundManager.GetSoundModeSetup(Product).SetActiveSoundModeAsync(productSoundModeItem.Id.ToString());
                    }
                }
            }
        }
    }

    public override async void OnInitialize()
    {
        if (_isMozartSetup)
        {
            var response = await Product.Output.GetJalnoroShapeStatusAsync();

            // The directivity is read only while at least one amplifier tile is online. Otherwise
            // SelectedId keeps its previous value.
            if (response is { AmplifierTilesOnline: > 0 })
            {
                SelectedId = MozartDirectivityToId(response?.SoundProfile?.ActiveDirectivity);

                // An unknown directivity string gives -1, which skips the message.
                if (SelectedId > -1)
                {
                    MessageController?.SetMessage(ConvertDirectivityValueToText(SelectedId));
                }
            }
        }
        else
        {
            // Here the active mode's FriendlyName is parsed, not Name as in SetSelected. A null
            // result or a name that doesn't parse leaves SelectedId unchanged.
            if (Enum.TryParse<ProductSoundModesEnum>(
                    (await SoundManager.GetSoundModeSetup(Product).GetActiveSoundModeAsync())?.FriendlyName,
                    out var productSoundModeEnum))
            {
                SelectedId = TypeToId(productSoundModeEnum);
                MessageController?.SetMessage(ConvertDirectivityValueToText(SelectedId));
            }
        }

        // The base call runs last, after SelectedId has been set from the device.
        base.OnInitialize();
    }

    /// <summary>
    /// Returns the enum's own integer value, and any other enum member falls back to Background.
    /// IdToType and ConvertDirectivityValueToText read these ids back as 0, 1 and 2.
    /// </summary>
    private int TypeToId(ProductSoundModesEnum mode)
    {
        return mode switch
        {
            ProductSoundModesEnum.Background => (int)ProductSoundModesEnum.Background,
            ProductSoundModesEnum.Stereo => (int)ProductSoundModesEnum.Stereo,
            ProductSoundModesEnum.Social => (int)ProductSoundModesEnum.Social,
            _ => (int)ProductSoundModesEnum.Background,
        };
    }

    /// <summary>
    /// Reverse of the string switch in SetSelected. -1 marks an unknown or null directivity.
    /// </summary>
    private int MozartDirectivityToId(string id)
    {
        return id switch
        {
            "BandOnTheWall" => (int)ProductSoundModesEnum.Background,
            "Stereo" => (int)ProductSoundModesEnum.Stereo,
            "Following" => (int)ProductSoundModesEnum.Social,
            _ => -1,
        };
    }

    private ProductSoundModesEnum IdToType(int? id)
    {
        return id switch
        {
            0 => ProductSoundModesEnum.Background,
            1 => ProductSoundModesEnum.Stereo,
            2 => ProductSoundModesEnum.Social,
            _ => ProductSoundModesEnum.Background,
        };
    }

    /// <summary>
    /// An id outside 0 to 2, including null or -1, yields an empty label.
    /// </summary>
    private string ConvertDirectivityValueToText(int? value)
    {
        return value switch
        {
            0 => "Band on the wall",
            1 => "Stereo",
            2 => "Social",
            _ => string.Empty,
        };
    }
}
