/*
 * Reads and writes the product's list of ANC presets and which preset is active, and raises events
 * when the product reports a new active preset. It works only when the base class's product is a
 * PlayPortableAudioProduct; otherwise each method falls back to an empty list, a completed task,
 * (-1, -1) or false. OnLoad subscribes to AudioControlChanged and CleanUp unsubscribes, while
 * InitAsync pushes the already known audio-control value through the same handler so listeners get
 * the current presets at start.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Product.ANC;
using OneApp.Logging;
using OneApp.Play.Api.Audio;
using Plugin.BLE.Abstractions.Exceptions;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Play.Managers.Anc;

#nullable enable
public class PlayAncPresetManager : PortableAudioProductManagerBase, IProductAncPresetManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayAncPresetManager));

    public event EventHandler<int>? CurrentDefaultPresetChanged;
    public event EventHandler<int>? CurrentInCallPresetChanged;

    private PlayPortableAudioProduct? Product => PortableProduct as PlayPortableAudioProduct;

    public async Task<List<int>> GetPresetsAsync()
    {
        try
        {
            // Only a CharacteristicReadException is caught and logged; other exceptions from the
            // read propagate to the caller.
            if (Product?.AncPresets is { } property)
            {
                return await property.ReadAsync();
            }
        }
        catch (CharacteristicReadException ex)
        {
            _logger.Error(ex, "Error while reading AncPresets");
        }

        return new List<int>();
    }

    public Task SetPresetsAsync(List<int> presets)
    {
        if (Product?.AncPresets is { } property)
        {
            return property.WriteAsync(presets);
        }

        // With no product or preset property, nothing is written and the returned task is already
        // complete.
        return Task.FromResult(false);
    }

    public async Task<(int CurrentDefaultPreset, int CurrentInCallPreset)> ReadCurrentPresetsAsync()
    {
        if (Product?.AudioControlProperty is { } audioControlProperty)
        {
            var audioControl = (
                await audioControlProperty.ReadValueAsync()).Result.Value;

            if (audioControl is not null)
            {
                return (audioControl.CurrentDefaultPreset, audioControl.CurrentInCallPreset);
            }
        }

        // (-1, -1) means no audio-control value was available.
        return (-1, -1);
    }

    public async Task<bool> SetCurrentPresetAsync(int presetIndex)
    {
        // The && short-circuits, so nothing is written and false is returned when the property is
        // missing; the byte cast keeps only the low 8 bits, so 256 would be sent as 0.
        return Product?.AudioControlProperty is { } property &&
               await property.WriteAsync(
                   (PlaybackCommand.AncSelectPreset, (byte) presetIndex));
    }

    protected override void OnLoad()
    {
        if (Product != null)
        {
            Product.AudioControlChanged += OnAudioControlChanged;
        }
    }

    protected override void CleanUp()
    {
        if (Product != null)
        {
            Product.AudioControlChanged -= OnAudioControlChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (Product?.AudioControl is { } property)
        {
            var result = await property.ValueTask;
            if (result?.IsSuccess == true)
            {
                // Only a successful value is forwarded, and the sender passed on is this manager
                // rather than the product.
                OnAudioControlChanged(this, result.Value);
            }
        }
    }

    private void OnAudioControlChanged(object sender, AudioControl e)
    {
        if (e is null)
        {
            return;
        }

        // Both events fire on every change, even when only one of the two preset indices differs.
        CurrentDefaultPresetChanged?.Invoke(sender, e.CurrentDefaultPreset);
        CurrentInCallPresetChanged?.Invoke(sender, e.CurrentInCallPreset);
    }
}
