/*
 * Hosts a ZaldeLioControlShared inside an SKCanvasView. It forwards paint and touch events to the
 * drawer and repaints after state changes. Because SetZaldeLioType replaces the drawer, this
 * control keeps its own event subscribers and its own IsEnabled and IsInteractive values and
 * copies them into each new drawer. It starts with the Unknown type, which draws nothing and
 * ignores touches until a real type is set.
 */
using OneApp.Dratedex.Models.Zaldelio;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace OneApp.Views.ZaldeLio;

public class ZaldeLioDirectionControl : SKCanvasView
{
    private ZaldeLioControlShared _zaldeLioControlShared;

    private EventHandler<ZaldeLioDirection> _directionSelectedByUser;

    /// <summary>
    /// Because this property is declared with new, its setter runs only when the value is set
    /// through a ZaldeLioDirectionControl reference.
    /// </summary>
    public new bool IsEnabled
    {
        get => base.IsEnabled;
        set
        {
            base.IsEnabled = value;
            if (_zaldeLioControlShared != null)
            {
                _zaldeLioControlShared.IsEnabled = value;
            }
            InvalidateSurface();
        }
    }

    /// <summary>
    /// Stays false until Initialize sets IsInteractive to true.
    /// </summary>
    private bool _isInteractive;

    public bool IsInteractive
    {
        get => _isInteractive;
        set
        {
            _isInteractive = value;
            if(_zaldeLioControlShared != null)
            {
                _zaldeLioControlShared.IsInteractive = value;
            }
            InvalidateSurface();
        }
    }

    public ZaldeLioType ZaldeLioType { get; private set; }

    /// <summary>
    /// Subscribers attach here rather than on the shared drawer, so they survive the drawer being
    /// replaced by SetZaldeLioType.
    /// </summary>
    public event EventHandler<ZaldeLioDirection> DirectionSelectedByUser
    {
        add => _directionSelectedByUser += value;
        remove => _directionSelectedByUser -= value;
    }

    public ZaldeLioDirectionControl()
    {
        Initialize();
    }

    private void Initialize()
    {
        // This first drawer is created while _isInteractive is still false. The IsInteractive
        // assignment below then copies true into it, because the drawer already exists.
        SetZaldeLioType(ZaldeLioType.Unknown);
        PaintSurface += ZaldeLioDirectionControl_PaintSurface;

        EnableTouchEvents = true;
        Touch += ZaldeLioDirectionControl_Touch;
        IsInteractive = true;
    }

    public void SetZaldeLioType(ZaldeLioType zaldeLioType)
    {
        ZaldeLioType = zaldeLioType;
        // A new drawer starts with no selected direction, so the direction has to be set
        // again after a type change.
        _zaldeLioControlShared = new ZaldeLioControlShared(ZaldeLioType)
        {
            IsInteractive = IsInteractive,
            IsEnabled = IsEnabled
        };
        // The old drawer is simply dropped, and only the new one receives touches, so only the new
        // one can raise the event.
        _zaldeLioControlShared.DirectionSelectedByUser += OnSharedDirectionSelectedByUser;

        InvalidateSurface();
    }

    public bool SetDirection(ZaldeLioDirection direction)
    {
        // The surface is repainted only when the drawer accepted the direction.
        bool didSet = _zaldeLioControlShared.SetDirection(direction);
        if (didSet)
        {
            InvalidateSurface();
        }
        return didSet;
    }

    private void OnSharedDirectionSelectedByUser(object sender, ZaldeLioDirection direction)
    {
        // The sender passed on is the drawer, not this control.
        _directionSelectedByUser?.Invoke(sender, direction);
    }

    private void ZaldeLioDirectionControl_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
    {
        _zaldeLioControlShared.OnPainting(e.Surface);
    }

    private void ZaldeLioDirectionControl_Touch(object sender, SKTouchEventArgs e)
    {
        // A control that is not interactive leaves every touch unhandled for other handlers.
        if (!IsInteractive)
        {
            e.Handled = false;
            return;
        }

        float pointLocationX = e.Location.X;
        float pointLocationY = e.Location.Y;

        if (e.ActionType == SKTouchAction.Pressed)
        {
            // The press is marked handled even when it lands outside every area; the drawer's
            // return value is ignored.
            _zaldeLioControlShared.TouchesBegan((int)pointLocationX, (int)pointLocationY);
            e.Handled = true;
        }
        else if (e.ActionType == SKTouchAction.Released)
        {
            // A repaint and a handled flag follow only when a new direction was actually selected.
            bool didHandle = _zaldeLioControlShared.TouchesEnded((int)pointLocationX, (int)pointLocationY);
            if (didHandle)
            {
                InvalidateSurface();
            }
            e.Handled = didHandle;
        }
        else
        {
            // Moves, cancels and every other touch action are left unhandled and do not clear the
            // recorded press.
            e.Handled = false;
        }
    }
}
