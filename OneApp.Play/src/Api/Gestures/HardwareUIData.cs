/*
 * Holds one gesture mapping: a state, the function run in that state and the gesture that triggers
 * it. It can check whether that function is allowed in that state. IsValid picks a rule set by
 * State and then tests Function against it. Gesture takes no part in the check.
 */
namespace OneApp.Play.Api.Gestures
{
    public class HardwareUIData
    {
        /// <summary>
        /// Leaves State, Function and Gesture at their enum defaults, which HardwareUIProperty
        /// returns when a reply cannot be decoded.
        /// </summary>
        public HardwareUIData()
        {

        }

        public HardwareUIData(HardwareUIPlayStatesEnum state, HardwareUIPlayFunctionsEnum function, HardwareUIPlayGesturesEnum gesture)
        {
            State = state;
            Function = function;
            Gesture = gesture;
        }

        public HardwareUIPlayStatesEnum State { get; }

        public HardwareUIPlayFunctionsEnum Function { get; }

        public HardwareUIPlayGesturesEnum Gesture { get; }

        public bool IsValid()
        {
            var valid = false;
            // States other than Music, Call and SingleEarbud leave valid false.
            switch (State)
            {
                case HardwareUIPlayStatesEnum.Music:
                    valid = IsValidMusicState();
                    break;
                case HardwareUIPlayStatesEnum.Call:
                    valid = IsValidCallState();
                    break;
                case HardwareUIPlayStatesEnum.SingleEarbud:
                    valid = IsValidSingleEarbudState();
                    break;
            }

            return valid;
        }

        private bool IsValidMusicState()
        {
            switch (Function)
            {
                case HardwareUIPlayFunctionsEnum.PlayPause:
                case HardwareUIPlayFunctionsEnum.SkipPrevious:
                case HardwareUIPlayFunctionsEnum.SkipNext:
                case HardwareUIPlayFunctionsEnum.VoiceVolumeUp:
                case HardwareUIPlayFunctionsEnum.VoiceVolumeDown:
                // None is allowed only for Music. Call with None, or Call with PlayPause, is
                // invalid.
                case HardwareUIPlayFunctionsEnum.None:
                    return true;
            }

            return false;
        }

        private bool IsValidCallState()
        {
            switch (Function)
            {
                case HardwareUIPlayFunctionsEnum.VolumeUp:
                case HardwareUIPlayFunctionsEnum.VolumeDown:
                case HardwareUIPlayFunctionsEnum.CallWaitingAnswerEnd:
                    return true;
            }

            return false;
        }

        private bool IsValidSingleEarbudState()
        {
            // The single earbud state accepts only its own SingleEarbud functions, not the plain
            // PlayPause or skip values.
            switch (Function)
            {
                case HardwareUIPlayFunctionsEnum.SingleEarbudPlayPause:
                case HardwareUIPlayFunctionsEnum.SingleEarbudSkipPrevious:
                case HardwareUIPlayFunctionsEnum.SingleEarbudSkipNext:
                    return true;
            }

            return false;
        }
    }
}
