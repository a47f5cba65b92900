// Stand-in for Android.Views of the Android host (Mono.Android): a plain view tree that holds its
// properties, children and handlers; nothing is drawn or measured.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 0xff,
    }

    /// <summary>A touch event with its pointers (id, x, y in view coordinates) and the view's screen offset.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        private readonly (int Id, float X, float Y)[] _pointers;

        public MotionEvent(MotionEventActions action, int actionIndex, float rawOffsetX, float rawOffsetY, params (int Id, float X, float Y)[] pointers)
        {
            Action = action;
            ActionIndex = actionIndex;
            RawOffsetX = rawOffsetX;
            RawOffsetY = rawOffsetY;
            _pointers = pointers.Length == 0 ? new[] { (0, 0f, 0f) } : pointers;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => (MotionEventActions)((int)Action & (int)MotionEventActions.Mask);
        public int ActionIndex { get; }
        public int PointerCount => _pointers.Length;
        public float RawOffsetX { get; }
        public float RawOffsetY { get; }
        public float RawX => GetRawX(0);
        public float RawY => GetRawY(0);

        public int GetPointerId(int pointerIndex) => _pointers[pointerIndex].Id;
        public float GetX() => GetX(0);
        public float GetY() => GetY(0);
        public float GetX(int pointerIndex) => _pointers[pointerIndex].X;
        public float GetY(int pointerIndex) => _pointers[pointerIndex].Y;
        public float GetRawX(int pointerIndex) => _pointers[pointerIndex].X + RawOffsetX;
        public float GetRawY(int pointerIndex) => _pointers[pointerIndex].Y + RawOffsetY;
    }

    public enum ImportantForAccessibility
    {
        Auto = 0,
        Yes = 1,
        No = 2,
        NoHideDescendants = 4,
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0x20000,
        AfterDescendants = 0x40000,
        BlockDescendants = 0x60000,
    }

    public class Outline : Java.Lang.Object
    {
        public Android.Graphics.Rect Rect { get; private set; }
        public float Radius { get; private set; }
        public float Alpha { get; set; } = 1;

        public void SetRoundRect(int left, int top, int right, int bottom, float radius)
        {
            Rect = new Android.Graphics.Rect(left, top, right, bottom);
            Radius = radius;
        }

        public void SetRect(int left, int top, int right, int bottom) => SetRoundRect(left, top, right, bottom, 0);
    }

    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public abstract void GetOutline(View view, Outline outline);
    }

    public class View : Java.Lang.Object
    {
        private ViewGroup.LayoutParams _layoutParameters;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, Android.Util.IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler Click;

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources;
        public ViewGroup Parent { get; internal set; }
        public View RootView => Parent?.RootView ?? this;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string ContentDescription { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool HasFocus { get; private set; }
        public bool ClipToOutline { get; set; }
        public ViewOutlineProvider OutlineProvider { get; set; }
        public ImportantForAccessibility ImportantForAccessibility { get; set; }
        public Android.Graphics.Color BackgroundColor { get; private set; }
        public bool LayoutRequested { get; private set; }
        public List<Accessibility.EventTypes> SentAccessibilityEvents { get; } = new();

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParameters;
            set => _layoutParameters = value;
        }

        public void GetLocationOnScreen(int[] location)
        {
            int x = Left, y = Top;
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                x += parent.Left;
                y += parent.Top;
            }

            location[0] = x;
            location[1] = y;
        }

        public virtual void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;

        public void ClearFocus() => HasFocus = false;

        public bool RequestFocus()
        {
            HasFocus = Focusable;
            return HasFocus;
        }

        /// <summary>Runs the action at once: the stand-in has no message queue to post to.</summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }

        public void SendAccessibilityEvent(Accessibility.EventTypes eventType) => SentAccessibilityEvents.Add(eventType);

        public void RequestLayout() => LayoutRequested = true;

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>Delivers a touch as the system would: to Touch handlers first, then to OnTouchEvent.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }

            return OnTouchEvent(e);
        }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public int ChildCount => _children.Count;
        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.Parent = this;
            _children.Add(child);
        }

        public virtual void RemoveView(View view)
        {
            if (view != null && _children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    /// <summary>Reports fling gestures made of a down and an up event to its listener.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;
        private DateTime _downTime;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    _down = e;
                    _downTime = DateTime.UtcNow;
                    return _listener.OnDown(e);
                case MotionEventActions.Up when _down != null:
                    var seconds = Math.Max((DateTime.UtcNow - _downTime).TotalSeconds, 0.001);
                    var handled = _listener.OnFling(_down, e, (float)((e.GetX() - _down.GetX()) / seconds), (float)((e.GetY() - _down.GetY()) / seconds));
                    _down = null;
                    return handled;
                default:
                    return false;
            }
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;

            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
        }
    }

    /// <summary>Reports two-pointer pinches: the ratio of the pointers' distance to the previous one.</summary>
    public class ScaleGestureDetector : Java.Lang.Object
    {
        private readonly IOnScaleGestureListener _listener;
        private float _lastSpan;
        private bool _inProgress;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            _listener = listener;
        }

        public float ScaleFactor { get; private set; } = 1;

        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.PointerCount < 2 || e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.PointerUp || e.ActionMasked == MotionEventActions.Cancel)
            {
                if (_inProgress)
                {
                    _inProgress = false;
                    _listener.OnScaleEnd(this);
                }

                return false;
            }

            var span = (float)Math.Sqrt(Math.Pow(e.GetX(1) - e.GetX(0), 2) + Math.Pow(e.GetY(1) - e.GetY(0), 2));
            if (!_inProgress)
            {
                _lastSpan = span;
                ScaleFactor = 1;
                _inProgress = _listener.OnScaleBegin(this);
                return _inProgress;
            }

            ScaleFactor = _lastSpan > 0 ? span / _lastSpan : 1;
            _lastSpan = span;
            return _listener.OnScale(this);
        }

        public interface IOnScaleGestureListener
        {
            bool OnScale(ScaleGestureDetector detector);
            bool OnScaleBegin(ScaleGestureDetector detector);
            void OnScaleEnd(ScaleGestureDetector detector);
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        LayoutInScreen = 0x100,
        LayoutNoLimits = 0x200,
        Fullscreen = 0x400,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum LayoutInDisplayCutoutMode
    {
        Default = 0,
        ShortEdges = 1,
        Never = 2,
        Always = 3,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            DecorView = new ViewGroup(context);
        }

        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public bool DecorFitsSystemWindows { get; set; } = true;

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>Size in pixels; settable so a host can give the stand-in a screen.</summary>
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2400;
        public float Density { get; set; } = 1;

        public void GetRealSize(Android.Graphics.Point outSize)
        {
            outSize.X = WidthPixels;
            outSize.Y = HeightPixels;
        }

        public void GetRealMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = WidthPixels;
            outMetrics.HeightPixels = HeightPixels;
            outMetrics.Density = Density;
        }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        ViewClicked = 1,
        ViewFocused = 8,
        ViewAccessibilityFocused = 32768,
    }

    /// <summary>Holds whether the host says an accessibility service is on; off unless set.</summary>
    public class AccessibilityManager : Java.Lang.Object
    {
        public bool IsEnabled { get; set; }
        public bool IsTouchExplorationEnabled { get; set; }
    }
}
