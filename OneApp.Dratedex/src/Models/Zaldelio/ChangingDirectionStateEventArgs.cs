/*
 * Event data carrying a speaker group after an update and whether its direction is currently
 * changing.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

namespace OneApp.Dratedex.Models.Zaldelio
{
    public class ChangingDirectionStateEventArgs : EventArgs
    {
        public ChangingDirectionStateEventArgs(SpeakerGroup updatedSpeakerGroup, bool isChanging)
        {
            UpdatedSpeakerGroup = updatedSpeakerGroup;
            IsChanging = isChanging;
        }

        public SpeakerGroup UpdatedSpeakerGroup { get; }

        public bool IsChanging { get; }
    }
}
