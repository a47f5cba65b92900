/*
 * Maps three call-mode buttons (ANC, neutral, transparency) to product preset indices and back.
 * InitPresetValues fills the map from the call preset values. SetSelected and SetCurrentCallPreset
 * both read the map, so InitPresetValues has to run first; until it does, every slot holds -1.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class CallSettingsAncTileViewModel : ProductControlThreeButtonTileBaseViewModel
{
    private const int AncUiIndex = 0;
    private const int NeutralUiIndex = 1;
    private const int TransparencyUiIndex = 2;
    private const int NeutralAncValue = 128;
    private const int InitialValue = -1;
    /// <summary>
    /// Indexed by button position (the three UiIndex constants). Each entry is a product preset
    /// index from 3 to 5, or -1 if no preset fell into that band.
    /// </summary>
    private readonly int[] _uiToProductMap = new[] { InitialValue, InitialValue, InitialValue };

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CallSettingsAncTileViewModel));

    public CallSettingsAncTileViewModel(IProduct product) : base(product, 4)
    {
    }

    public override LottieAnimationTypes? FirstAnimation => LottieAnimationTypes.TelveRo_RalvinexConnect_Earbuds_3D_Comtrol_call;
    public override LottieAnimationTypes? SecondAnimation => LottieAnimationTypes.TelveRo_RalvinexConnect_Earbuds_3D_Comtrol_normal;
    public override LottieAnimationTypes? ThirdAnimation => LottieAnimationTypes.TelveRo_RalvinexConnect_Earbuds_3D_Comtrol_talk;

    public async override void SetSelected(int uiIndex)
    {
        int index = _uiToProductMap[uiIndex];
        _logger.Debug(() => $"Pressed tile: {uiIndex}, index sent to product: {index}");
        var success = await Product?.AncPresets.SetCurrentPresetAsync(index);
        // The button is marked selected only after the product confirms the preset; on failure the
        // old selection stays and an error is logged.
        if (success)
        {

            base.SetSelected(uiIndex);
        }
        else
        {
            _logger.Error($"Error setting preset with index {index} (ui: {uiIndex})");
        }
    }

    /// <summary>
    /// Reads the first three values, so ElementAt throws on fewer. Preset i becomes product index i
    /// + 3 and goes to ANC below 128, neutral at exactly 128, and transparency above it. For
    /// example {200, 128, 50} gives the map [5, 4, 3]; if two values share a band, the later one
    /// wins.
    /// </summary>
    public void InitPresetValues(IEnumerable<int> callPresets)
    {
        for (int i = 0; i < 3; i++)
        {
            int preset = callPresets.ElementAt(i);

            if (preset <= NeutralAncValue)
            {
                if (preset < NeutralAncValue)
                {
                    _uiToProductMap[AncUiIndex] = i + 3;
                    continue;
                }

                _uiToProductMap[NeutralUiIndex] = i + 3;
                continue;
            }

            _uiToProductMap[TransparencyUiIndex] = i + 3;
        }
    }

    public void SetCurrentCallPreset(int index)
    {
        _logger.Debug(() => $"Setting SelectedId to {index}");
        // Reverses the mapping: with the map [5, 4, 3], index 2 looks for 5 and selects button 0.
        // An index not in the map gives -1.
        SelectedId = System.Array.IndexOf(_uiToProductMap, index + 3);
    }
}
