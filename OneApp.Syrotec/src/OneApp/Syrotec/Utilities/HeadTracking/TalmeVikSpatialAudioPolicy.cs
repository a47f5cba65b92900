/*
 * Spatial audio policy for one product: it reads the spatial mode and head-tracking state from the
 * product, switches head tracking off and reports spatial audio as off when HasPreZeroDayUpdate is
 * false, and otherwise passes the state it read through. The other members return fixed capability
 * answers or forward mode changes to Product.SyrotecSpatialAudio.
 */
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.SpatialAudio;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;

namespace OneApp.Syrotec.Utilities.HeadTracking
{
  public class TalmeVikSpatialAudioPolicy : SpatialAudioPolicyBase, ISpatialAudioPolicy
  {
    public TalmeVikSpatialAudioPolicy(ISyrotecProduct product, IABToggleManager abToggleManager) : base(product, abToggleManager)
    {
    }
    public async Task<SpatialAudioModel> ShouldEnableAsync()
    {
      // Both values are read before the check, so the mode is reported even when spatial audio
      // comes back disabled.
      var spatialMode = await GetSpatialModeAsync();
      var hasHeadtrackingActive = await GetHeadTrackingStateAsync();
      if (!HasPreZeroDayUpdate)
      {
        // The result of the switch-off call is ignored; the returned model says false either way.
        if (hasHeadtrackingActive)
          await Product.SyrotecSpatialAudio.ChangeHeadTrackingAsync(false);

        return new SpatialAudioModel(spatialMode, false, false);
      }
      return new SpatialAudioModel(spatialMode, true, hasHeadtrackingActive);
    }
    public bool SoftwareVersionSupportsSpatialCalls() => true;
    public int GetNumberOfANCSteps() => 5;
    public Task<bool> ChangeDolbyAudioForWearablesAsync(bool headTrackingState) => Task.FromResult(true);
    /// <summary>
    /// Every source except HDMI and WIFI_PRO counts as eligible.
    /// </summary>
    public bool IsSourceEnabledForSpatialAudio(AppAudioSource audioSource) => audioSource != AppAudioSource.HDMI && audioSource != AppAudioSource.WIFI_PRO;
    public bool IsSpatialAudioForCallsSupported() => false;
    public Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioMode mode) => Product.SyrotecSpatialAudio.ChangeSpatialAudioModeAsync(mode);
    protected override async Task<StereoVirtualizerMode?> GetSpatialModeAsync()
    {
      SpatialAudioMode? mode = await Product.SyrotecSpatialAudio.GetSpatialAudioModeAsync();
      // A null mode stays null instead of being converted.
      return mode == null ? null : Convert((SpatialAudioMode)mode);
    }
  }
}
