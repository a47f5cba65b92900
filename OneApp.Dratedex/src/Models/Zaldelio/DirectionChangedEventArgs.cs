/*
 * Event data with the new lead and follower speaker directions and whether the change is a revert.
 */
namespace OneApp.Dratedex.Models.Zaldelio
{
    public class DirectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A revert has to be flagged explicitly; by default a change is treated as a normal one.
        /// </summary>
        public DirectionChangedEventArgs(ZaldeLioDirection leadSpeakerDirection, ZaldeLioDirection followerSpeakerDirection, bool isReverting = false)
        {
            LeadSpeakerDirection = leadSpeakerDirection;
            FollowerSpeakerDirection = followerSpeakerDirection;
            IsReverting = isReverting;
        }

        public ZaldeLioDirection LeadSpeakerDirection { get; private set; }

        public ZaldeLioDirection FollowerSpeakerDirection { get; private set; }

        public bool IsReverting { get; private set; }
    }
}
