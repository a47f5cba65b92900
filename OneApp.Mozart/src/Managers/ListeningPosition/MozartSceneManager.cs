/*
 * Each method wraps one action in a new action list and runs it at once through the scene API, so
 * nothing is stored as a scene. SetSourceGainAsync sets the gain for one source, and
 * SetDirectivityAsync sets the directivity for one speaker. Both log an error when a response
 * comes back unsuccessful, and both return false when the response is null or unsuccessful.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;

namespace OneApp.Mozart.Managers.ListeningPosition
{
  internal class MozartSceneManager : ISceneManager
  {
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartSceneManager));
    private MozartApi _mozartApi;

    public MozartSceneManager(MozartApi mozartApi)
    {
      _mozartApi = mozartApi;
    }

    /// <summary>
    /// Runs a one-off action list without storing a scene.
    /// </summary>
    public async Task<bool> SetSourceGainAsync(double sourceGain, string source)
    {
      // The gain is sent in dB exactly as given, with no range check here, and the source string
      // goes into the Value of the enum wrapper unchanged.
      var action = new MozartAction()
      {
        Type = MozartActionType.SourceGain,
        Source = new MozartSourceTypeEnum()
        {
          Value = source
        },
        GainDb = sourceGain
      };

      var actionList = new MozartActionList()
      {
        action
      };

      var response = await _mozartApi.SceneApi.RunSceneAsync(actionList);
      // Only a non-null unsuccessful response is logged, so a null response gives false without
      // any log entry.
      if (response != null && !response.IsSuccessful)
      {
        _logger.Error(response.ResponseError?.Exception, $"Something went wrong setting source gain for source: {source}, gain: {sourceGain}");
      }

      // A null response counts as a failure.
      return response?.IsSuccessful ?? false;
    }

    public async Task<bool> SetDirectivityAsync(string speakerId, string directivity)
    {
      var soundProfile = new MozartActionSoundProfile()
      {
        Directivity = directivity
      };

      // Keyed by speaker id, so this action sets directivity on that one speaker only.
      Dictionary<string, MozartActionSoundProfile> directivityDict = new Dictionary<string, MozartActionSoundProfile>()
      {
        {  speakerId, soundProfile }
      };

      var action = new MozartAction()
      {
        Type = MozartActionType.SoundProfile,
        SoundProfile = directivityDict
      };

      var actionList = new MozartActionList()
      {
        action
      };

      var response = await _mozartApi.SceneApi.RunSceneAsync(actionList);
      // The null check keeps a missing response from being dereferenced; that case then falls
      // through to false.
      if (response != null && !response.IsSuccessful)
      {
        _logger.Error(response.ResponseError?.Exception, $"Something went wrong setting directivity for speaker: {speakerId}, directivity: {directivity}");
      }
      return response?.IsSuccessful ?? false;
    }
  }
}
