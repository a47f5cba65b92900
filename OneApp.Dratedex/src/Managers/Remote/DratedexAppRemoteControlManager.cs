/*
 * Exposes the product app's remote-control actions by forwarding each one straight to the
 * CommandManager supplied at construction. No state other than that reference is kept, and
 * arguments are passed through unchanged.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities.Threading;
using OneApp.Dratedex.Managers.Playback;

namespace OneApp.Dratedex.Managers.Remote
{
    public class DratedexAppRemoteControlManager : IProductAppRemoteControlManager
    {
        /// <summary>
        /// This is the only collaborator, so any threading, queuing or error handling is whatever
        /// CommandManager does for each call.
        /// </summary>
        private readonly CommandManager _commandManager;
        public DratedexAppRemoteControlManager(CommandManager commandManager)
        {
            _commandManager = commandManager;
        }
        public void Back() => _commandManager.Back();

        public void Home() => _commandManager.Home();

        public void Guide() => _commandManager.Guide();

        public void Option() => _commandManager.Option();

        /// <summary>
        /// The interface and CommandManager name these actions differently, for example PointerMove
        /// calls MovePointer and PointerScroll calls ScrollPointer, with the deltas passed through
        /// as received.
        /// </summary>
        public void PointerMove(int deltaX, int deltaY) => _commandManager.MovePointer(deltaX, deltaY);

        public void TrackPadClicked() => _commandManager.TrackPadClick();

        public void PointerScroll(int deltaY) => _commandManager.ScrollPointer(deltaY);

        public void ScrollUp() => _commandManager.ScrollUp();

        public void ScrollDown() => _commandManager.ScrollDown();

        public void Digit(int digit) => _commandManager.Digit(digit);

        public void CursorUp() => _commandManager.CursorUp();

        public void CursorRight() => _commandManager.CursorRight();

        public void CursorDown() => _commandManager.CursorDown();

        public void CursorLeft() => _commandManager.CursorLeft();

        public void CursorSelect() => _commandManager.CursorSelect();

        public void GenericGreen() => _commandManager.GenericGreen();

        public void GenericYellow() => _commandManager.GenericYellow();

        public void GenericRed() => _commandManager.GenericRed();

        public void GenericBlue() => _commandManager.GenericBlue();

        /// <summary>
        /// Both the button number and the continuous flag are forwarded unchanged, so any range
        /// check on mybutton happens inside CommandManager.
        /// </summary>
        public void DeviceMyButton(int mybutton, bool continuous) => _commandManager.DeviceMyButton(mybutton, continuous);
    }
}
