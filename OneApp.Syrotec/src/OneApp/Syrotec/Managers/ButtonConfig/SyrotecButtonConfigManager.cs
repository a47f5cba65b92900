using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using GestureType = OneApp.Core.Models.Product.Gesture.GestureType;

namespace OneApp.Syrotec.Managers.ButtonConfig;

/// <summary>
/// Gesture and button configuration of the earbuds through the product's gesture mapping API; each
/// call gives an empty result or false while the product or its API is missing.
/// </summary>
public class SyrotecButtonConfigManager : PortableAudioProductManagerBase, IProductGestureConfigManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecButtonConfigManager));

    private Api.GestureMappingApi? GestureApi => (PortableProduct as SyrotecPortableAudioProduct)?.GestureMappingApi;

    public async Task<List<GestureAction>> GetAvailableActionsAsync(CancellationToken token = default)
        => GestureApi is { } api ? await api.GetAvailableActionsAsync(token) : [];

    public async Task<List<GestureMapping>> GetButtonMappingsAsync(CancellationToken token = default)
        => GestureApi is { } api ? await api.GetMappingsAsync(token) : [];

    /// <summary>
    /// On duplicate keys the first mapping wins.
    /// </summary>
    public async Task<Dictionary<(GestureComponent Component, GestureContext Context, GestureType Gesture), GestureAction>> GetGestureMappingsAsync(CancellationToken token = default)
    {
        var mappings = new Dictionary<(GestureComponent Component, GestureContext Context, GestureType Gesture), GestureAction>();
        foreach (var mapping in await GetButtonMappingsAsync(token))
        {
            if (!mappings.TryAdd((mapping.Component, mapping.Context, mapping.Gesture), mapping.Action))
            {
                _logger.Error($"Duplicate gesture mapping {mapping.Component}/{mapping.Context}/{mapping.Gesture}");
            }
        }

        return mappings;
    }

    public async Task<bool> SetButtonMappingAsync(GestureMapping mapping, CancellationToken token = default)
        => GestureApi is { } api && await api.SetMappingAsync(mapping, token);

    public async Task<GestureAction> GetSliderActionAsync(CancellationToken token = default)
        => GestureApi is { } api ? await api.GetSliderActionAsync(token) : GestureAction.NotUsed;

    public async Task<bool> SetSliderActionAsync(GestureAction? action, CancellationToken token = default)
        => GestureApi is { } api && await api.SetSliderActionAsync(action, PortableProduct?.IsBleConnected == true, token);

    public async Task<bool> ResetMappingsAsync(CancellationToken token = default)
        => GestureApi is { } api && await api.ResetMappingsAsync(token);

    public async Task<bool> IsTouchDiskGestureDisabledAsync(SideEnum side, CancellationToken token = default)
        => GestureApi is { } api && await api.GetTouchDiskStatusAsync(Convert(side), token) == onOffStatust.StatusOff;

    public async Task<bool> SetTouchDiskStateAsync(SideEnum side, bool enabled, CancellationToken token = default)
        => GestureApi is { } api && await api.SetTouchDiskEnabledState(Convert(side), Convert(enabled), token);

    public async Task<bool> IsForcePressDisabledAsync(SideEnum side, CancellationToken token = default)
        => GestureApi is { } api && await api.GetForcePressStatusAsync(Convert(side), token) == onOffStatust.StatusOff;

    /// <summary>
    /// A null side sets both sides; true only when every write succeeds.
    /// </summary>
    public async Task<bool> SetForcePressStateAsync(SideEnum? side, bool enabled, CancellationToken token = default)
    {
        if (GestureApi is not { } api)
        {
            return false;
        }

        if (side is { } oneSide)
        {
            return await api.SetForcePressEnabledStateAsync(Convert(oneSide), Convert(enabled), token);
        }

        var left = await api.SetForcePressEnabledStateAsync(SideT.SideLeft, Convert(enabled), token);
        var right = await api.SetForcePressEnabledStateAsync(SideT.SideRight, Convert(enabled), token);
        return left && right;
    }

    public async Task<NearTapDetectionSetting> GetNearTapDetectionStateAsync(CancellationToken token = default)
        => GestureApi is { } api ? await api.GetNearTapStateAsync(token) : NearTapDetectionSetting.Unknown;

    public async Task<bool> SetNearTapDetectionStateAsync(NearTapDetectionSetting setting, CancellationToken token = default)
        => GestureApi is { } api && await api.SetNearTapStateAsync(setting, token);

    public async Task<List<GestureAction>> GetSupportedActionForGestureAsync(GestureComponent component, GestureContext context, GestureType gesture, CancellationToken token = default)
        => GestureApi is { } api ? await api.GetSupportedActionsForGestureAsync(component, context, gesture, token) : [];

    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }

    private static SideT Convert(SideEnum side) => side switch
    {
        SideEnum.Left => SideT.SideLeft,
        SideEnum.Right => SideT.SideRight,
        _ => SideT.SideNa
    };

    private static onOffStatust Convert(bool enabled) => enabled ? onOffStatust.StatusOn : onOffStatust.StatusOff;
}
