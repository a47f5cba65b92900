/*
 * Turns raw touch events from an attached effect into either a press command or a long-press
 * command. Pressing records the start position and starts a 500 ms timer. If the timer fires while
 * the pointer is still near the start, the long-press command runs and the gesture is flagged so
 * that the release does not also run the press command. Otherwise, release or cancel stops the
 * timer and runs the press command when the pointer is still within range. OnLoad must be called
 * to subscribe before any touch is handled, and OnUnload detaches both handlers.
 */
using System.Timers;
using System.Windows.Input;
using OneApp.Controls.Effects;
using OneApp.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;

using OneApp.Core.Extensions;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Helpers
{
    public class PressAndLongPressControl
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("PressAndLongPressControl");

        private readonly TouchBOEffect _touchEffect = new TouchBOEffect();
        /// <summary>
        /// These view-relative points are used only when a screen location is missing.
        /// </summary>
        private Point _start = new Point(0, 0);
        private Point _move = new Point(0, 0);

        private ICommand _pressCommand;
        private object _pressCommandParameter;

        private ICommand _longPressCommand;
        private object _longPressCommandParameter;

        private System.Timers.Timer _longPressTimer;
        private bool _isLongPress;

        /// <summary>
        /// The check is applied to each axis on its own, and a move must stay strictly below this
        /// value.
        /// </summary>
        private readonly int _threshold = 6;

        private Point? _startScreenLocation;
        private Point? _lastMoveScreenLocation;

        public PressAndLongPressControl(VisualElement view,
                                 ICommand pressCommand,
                                 ICommand longPressCommand = null,
                                 object pressCommandParameter = null,
                                 object longPressCommandParameter = null)
        {
            _pressCommand = pressCommand;
            _longPressCommand = longPressCommand;
            view.Effects.Add(_touchEffect);
            // The Elapsed event runs on a thread-pool thread, so the long-press command runs off
            // the UI thread.
            _longPressTimer = new System.Timers.Timer(500);
            _pressCommandParameter = pressCommandParameter;
            _longPressCommandParameter = longPressCommandParameter;
        }

        public void OnLoad()
        {
            _touchEffect.TouchAction += OnTouch;
            _longPressTimer.Elapsed += OnLongPressTrigger;
        }

        public void OnUnload()
        {
            _touchEffect.TouchAction -= OnTouch;
            _longPressTimer.Elapsed -= OnLongPressTrigger;
        }

        private void OnLongPressTrigger(object sender, ElapsedEventArgs e)
        {
            // This stops the timer so it does not fire again every 500 ms while the finger stays
            // down.
            _longPressTimer.Stop();
            _longPressTimer.Enabled = false;

            // If no long-press command is set, the flag stays false, so a held press still runs
            // the press command on release.
            if (_longPressCommand != null && WithinThredshold())
            {
                _isLongPress = true;
                _longPressCommand.TryExecute(_longPressCommandParameter);
            }
        }

        private void OnTouch(object sender, TouchBOEventArgs args)
        {
            switch (args.Type)
            {
                case TouchBOActionType.Pressed:
                    _isLongPress = false;
                    _longPressTimer.Start();
                    _start = _move = args.Location;
                    // The screen location in dp is preferred for the distance check, but it may be
                    // null.
                    _startScreenLocation = _lastMoveScreenLocation = args.PointerScreenLocationAsDp;
                    _logger.Debug(() => $"Start x: {_start.X}, y: {_start.Y}");
                    break;
                case TouchBOActionType.Moved:
                    _move = args.Location;
                    _lastMoveScreenLocation = args.PointerScreenLocationAsDp;
                    _logger.Debug(() => $"Move x: {_move.X}, y: {_move.Y}");
                    break;
                case TouchBOActionType.Released:
                // A cancel is handled like a release, so it can also run the press command.
                case TouchBOActionType.Cancelled:
                    _move = args.Location;
                    _lastMoveScreenLocation = args.PointerScreenLocationAsDp;
                    // After a long press has fired, the release runs nothing.
                    if (!_isLongPress)
                    {
                        _longPressTimer.Stop();
                        if (WithinThredshold())
                        {
                            _pressCommand.TryExecute(_pressCommandParameter);
                        }
                    }
                    break;
                // An exit is ignored; only a release or a cancel ends the gesture.
                case TouchBOActionType.Exited:
                    break;
            }
        }

        private bool WithinThredshold()
        {
            double difX = 0;
            double difY = 0;
            // If either screen location is null, the check falls back to the view-relative points.
            if (_startScreenLocation == null || _lastMoveScreenLocation == null)
            {
                // Backup without ScreenLocation
                difX = Math.Abs(_start.X - _move.X);
                difY = Math.Abs(_start.Y - _move.Y);
            }
            else
            {
                difX = Math.Abs(_startScreenLocation.Value.X - _lastMoveScreenLocation.Value.X);
                difY = Math.Abs(_startScreenLocation.Value.Y - _lastMoveScreenLocation.Value.Y);
            }

            // For example, with a start of (100,100) and a last point of (104,107), difX is 4 and
            // passes, but difY is 7, which is not below 6, so no command runs.
            if (difX < _threshold && difY < _threshold)
            {
                _logger.Debug(() => $"LongPressTrigger movedX: {difX}, movedY: {difY}");
                return true;
            }
            return false;
        }
    }
}
