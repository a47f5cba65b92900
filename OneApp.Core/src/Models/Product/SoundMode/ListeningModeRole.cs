/*
 * Listening mode roles; Mono aliases Standalone, while Multi and Rear both alias Multichannel.
 */
namespace OneApp.Core.Models.Product.SoundMode;

public enum ListeningModeRole
{
    Standalone,
    Multichannel,
    All,
    None,
    Mono = Standalone,
    Multi = Multichannel,
    Rear = Multichannel
}
