/*
 * Wraps the list of audio indicator methods decoded from the device, storing the list passed in as
 * is.
 */
using OneApp.Core.Models.Product.VoicePrompt;

namespace OneApp.Play.Api.EventsPrompt
{
    public class PlayAudioPromptsData
    {
        public List<AudioIndicatorMethodsEnum> EventsValues { get; set; }

        public PlayAudioPromptsData(List<AudioIndicatorMethodsEnum> events)
        {
            EventsValues = events;
        }
    }
}
