/*
 * Links an audio indicator event to its method. The event is fixed after construction, but the
 * method can be changed.
 */
namespace OneApp.Core.Models.Product.VoicePrompt;

public class AudioIndicatorModel(AudioIndicatorEventsEnum indicatorEvent, AudioIndicatorMethodsEnum method)
{
    public AudioIndicatorEventsEnum IndicatorEvent { get; } = indicatorEvent;

    public AudioIndicatorMethodsEnum Method { get; set; } = method;
}
