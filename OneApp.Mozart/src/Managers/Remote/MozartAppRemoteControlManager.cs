/*
 * Turns remote-control button presses from the shared product interface into named key triggers
 * posted through the Mozart remote-control API. Each supported button sends a fixed key name to
 * PostRemoteKeyTriggerAsync and hands the resulting task to BackgroundTask.RunNonBlocking, so
 * callers get no result or error back. The pointer, scroll and trackpad members send nothing and
 * throw NotSupportedException instead.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Mozart.Api.Remote;
using OneApp.Utilities.Threading;

namespace OneApp.Mozart.Managers.Remote
{
    /// <summary>
    /// Key names are passed verbatim and do not always match the method names: Home sends Root,
    /// Guide sends ElectronicProgramGuide and Option sends Options.
    /// </summary>
    internal class MozartAppRemoteControlManager : IProductAppRemoteControlManager
    {
        /// <summary>
        /// The single API client used by every button method; it is assigned only in the
        /// constructor.
        /// </summary>
        private MozartAppRemoteControlApi _api;

        public MozartAppRemoteControlManager(MozartAppRemoteControlApi api)
        {
            _api = api;
        }

        public void Back()
        {
            // The request starts as soon as PostRemoteKeyTriggerAsync is called, before
            // RunNonBlocking receives the task, and this method returns without waiting for it to
            // finish.
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Back"));
        }

        public void CursorDown()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Down"));
        }

        public void CursorLeft()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Left"));
        }

        public void CursorRight()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Right"));
        }

        public void CursorSelect()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Select"));
        }

        public void CursorUp()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Up"));
        }

        /// <summary>
        /// The button number is appended to the key name, so mybutton 3 posts Personalization3.
        /// Unlike the other keys, this one uses the two-argument call and forwards continuous.
        /// </summary>
        public void DeviceMyButton(int mybutton, bool continuous)
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync($"Personalization{mybutton}", continuous));
        }

        /// <summary>
        /// Each digit from 0 through 9 has an explicit case that builds its key name; for example,
        /// digit 7 sends Digit7.
        /// </summary>
        public void Digit(int digit)
        {
            string digitButton = string.Empty;
            switch (digit)
            {
                case 0:
                    digitButton = "Digit0";
                    break;
                case 1:
                    digitButton = "Digit1";
                    break;
                case 2:
                    digitButton = "Digit2";
                    break;
                case 3:
                    digitButton = "Digit3";
                    break;
                case 4:
                    digitButton = "Digit4";
                    break;
                case 5:
                    digitButton = "Digit5";
                    break;
                case 6:
                    digitButton = "Digit6";
                    break;
                case 7:
                    digitButton = "Digit7";
                    break;
                case 8:
                    digitButton = "Digit8";
                    break;
                case 9:
                    digitButton = "Digit9";
                    break;
            }

            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync(digitButton));
        }

        public void GenericBlue()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Blue"));
        }

        public void GenericGreen()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Green"));
        }

        public void GenericRed()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Red"));
        }

        public void GenericYellow()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Yellow"));
        }

        public void Guide()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("ElectronicProgramGuide"));
        }

        public void Home()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Root"));
        }

        public void Option()
        {
            BackgroundTask.RunNonBlocking(_api.PostRemoteKeyTriggerAsync("Options"));
        }

        /// <summary>
        /// Pointer, scroll and trackpad input have no key mapping here. Each of these members
        /// throws NotSupportedException synchronously to the caller.
        /// </summary>
        public void PointerMove(int deltaX, int deltaY)
        {
            throw new System.NotSupportedException();
        }

        public void PointerScroll(int deltaY)
        {
            throw new System.NotSupportedException();
        }

        public void ScrollDown()
        {
            throw new System.NotSupportedException();
        }

        public void ScrollUp()
        {
            throw new System.NotSupportedException();
        }

        public void TrackPadClicked()
        {
            throw new System.NotSupportedException();
        }
    }
}
