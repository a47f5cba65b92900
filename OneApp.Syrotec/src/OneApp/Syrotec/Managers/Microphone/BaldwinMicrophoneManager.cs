/*
 * Exposes the attached Syrotec product's microphone state and mute control through
 * IMicrophoneManager. On init it pushes the product's current microphone info through the same
 * handler that, once loaded, relays each change event. Listeners therefore receive both the
 * starting state and later updates.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Microphone;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Microphone;

/// <summary>
/// Forwards microphone mute control and state changes from the attached Syrotec product.
/// </summary>
public class BaldwinMicrophoneManager : PortableAudioProductManagerBase, IMicrophoneManager
{
    public event EventHandler<MicrophoneInfo> MicrophoneInfoChanged;
    
    /// <summary>
    /// Falls back to a new default MicrophoneInfo when the product, its info or its result is
    /// missing, so callers never get null.
    /// </summary>
    public MicrophoneInfo CurrentMicrophoneInfo => Product?.MicrophoneInfo?.Result?.Value ?? new MicrophoneInfo();
    private SyrotecPortableAudioProduct Product => PortableProduct as SyrotecPortableAudioProduct;


    public async Task<bool> MuteOrUnmuteMicrophoneAsync(bool isMuting)
    {
        // Stays false when no product or microphone API is attached; otherwise the API's own
        // result is returned.
        var result = false;
        if (Product?.MicrophoneApi != null)
        {
            result = await Product.MicrophoneApi.SetMuteOrUnmuteAsync(isMuting);
        }
        return result;
    }
    protected override void OnLoad()
    {
        if (Product != null)
        {
            Product.MicrophoneInfoChanged += OnMicrophoneInfoChanged;
        }
    }

    protected override void CleanUp()
    {
        if (Product != null)
        {
            Product.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (Product != null)
        {
            OnMicrophoneInfoChanged(this, (await Product.MicrophoneInfo.ValueTask).Value);
        }
    }

    private void OnMicrophoneInfoChanged(object sender, MicrophoneInfo e)
    {
        MicrophoneInfoChanged?.Invoke(this, e);
    }
}
