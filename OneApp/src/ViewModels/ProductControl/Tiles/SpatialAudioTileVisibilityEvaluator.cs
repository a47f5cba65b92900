/*
 * Combines the audio source, product connection and wear state into one status for the spatial
 * audio tile. Each setter stores its input and immediately raises VisibilityChangedEvent with the
 * combined result, even when nothing changed.
 */
using OneApp.Syrotec.Utilities.HeadTracking;
using OneApp.Core.Models.Playback;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class SpatialAudioTileVisibilityEvaluator
{
    private readonly ISpatialAudioPolicy _spatialAudioPolicy;
    private bool _isInCall = false;
    /// <summary>
    /// Every input except in-call starts favourable, so evaluations show the icon until a setter
    /// reports otherwise.
    /// </summary>
    private bool _productIsConnected = true;
    private bool _enabledSource = true;
    private bool _wearDetectStatus = true;

    public event EventHandler<SpatialTileStatus>? VisibilityChangedEvent;

    public SpatialAudioTileVisibilityEvaluator(ISpatialAudioPolicy spatialAudioPolicy)
    {
        _spatialAudioPolicy = spatialAudioPolicy;
    }

    public void SetSource(AppAudioSource audioSource)
    {
        _isInCall = audioSource == AppAudioSource.Phone;
        _enabledSource = _spatialAudioPolicy.IsSourceEnabledForSpatialAudio(audioSource);
        Evaluate();
    }

    public void SetProductConnection(bool productConnected)
    {
        _productIsConnected = productConnected;
        Evaluate();
    }

    public void SetWearDetectStatus(bool wearDetectStatus)
    {
        _wearDetectStatus = wearDetectStatus;
        Evaluate();
    }

    private void Evaluate()
    {
        // Being in a call does not hide the icon here; it is passed separately in the status.
        var shouldShowIcon = _enabledSource && _productIsConnected && _wearDetectStatus;
        VisibilityChangedEvent?.Invoke(this, new SpatialTileStatus(_isInCall, shouldShowIcon));
    }
}
