/*
 * Reads and writes the tone-touch sound setting through the shared executor. The setter sends the
 * caller's MozartSoundToneTouch object unchanged, so callers can read it, change fields and send
 * it back.
 */
namespace OneApp.Mozart.Api.Sound;

internal class MozartToneTouchApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;


    /// <summary>
    /// GetSoundSettingsTonetouchV1
    /// </summary>
    public Task<MozartResponse<MozartSoundToneTouch>> GetToneTouch()
    {
        return _executor.Execute(api => api.GetSoundSettingsTonetouchAsync());
    }
    /// <summary>
    /// SetToneTouchValuesV1
    /// </summary>
    public Task<MozartEmptyResponse> SetToneTouch(MozartSoundToneTouch toneTouch)
    {
        return _executor.Execute(api => api.SetToneTouchValuesAsync(toneTouch));
    }

 


      
}
