/*
 * Android OpenGL surface that draws an interactive control with SkiaSharp and turns touches into
 * model updates on its owner. One-finger drags become pan start, move and end calls, and pinches
 * become scale start, update and end calls; each is followed by an owner change event and a render
 * request. The view redraws only when asked, and each frame is drawn by a lazily built painter
 * from the owner's model and enabled flag. A pinch in progress suppresses drags, and starting a
 * pinch clears the pan state.
 */
using SkiaSharp;
using Android.Content;
using Android.Views;
using Android.Util;
using Android.Opengl;
using Microsoft.Maui.Storage;
using OneApp.Views.Ixsavex;
using SkiaSharp.Views.Android;
using Android.Graphics;
using OneApp.Utilities;
using OneApp.Interfaces;
using OneApp.Platforms.Android.Utilities;

namespace OneApp.Platforms.Android.CustomViews
{
    public class IxsaVexView : SKGLSurfaceView, ScaleGestureDetector.IOnScaleGestureListener
    {
        #region Private members
        private IxsaVexPainter _ixsaVexPainter;
        private ScaleGestureDetector _scaleDetector;
        /// <summary>
        /// Cumulative pinch factor for the current gesture, reset to 1 at each scale start.
        /// </summary>
        private float _scale = 1f;
        /// <summary>
        /// True between a scale begin that returned true and its scale end; while it is set,
        /// touches are not treated as drags.
        /// </summary>
        private bool _scaling;
        /// <summary>
        /// True between a Down that started a pan and the matching Up or the start of a pinch.
        /// </summary>
        private bool _isPaning;
        private readonly IIxsavexControl _owner;
        private bool _ixsaVexEnabled = true;

        #endregion

        #region Constructors

        public IxsaVexView(Context context, IIxsavexControl owner) : base(context)
        {
            _owner = owner;
            Init();
        }

        /// <summary>
        /// This constructor leaves the owner unset.
        /// </summary>
        public IxsaVexView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }
        #endregion

        #region Public properties

        private IxsaVexPainter IxsaVexPainter
        {
            get
            {
                // Built on first use from a paint or a drag. Both font files are opened
                // synchronously by blocking on the async open, and the background drawable is
                // converted to an SKBitmap; the streams and the Android bitmap are disposed when
                // the using blocks end.
                if (_ixsaVexPainter == null)
                {
                    var density = ScreenUtilities.GetDensity(Context);
                    using (var typefaceBold = FileSystem.OpenAppPackageFileAsync("RalvinexSupremeAppTT-Bold.ttf").Result)
                    {
                        using (var typefaceRegular = FileSystem.OpenAppPackageFileAsync("RalvinexSupremeAppTT-Regular.ttf").Result)
                        {
                            using (var backgroundBitmap = BitmapFactory.DecodeResource(Resources,
                                    Platforms.Android.Resource.Drawable.image))
                            {
                                var skbackgroundBitmap = backgroundBitmap.ToSKBitmap();
                                _ixsaVexPainter = new IxsaVexPainter(typefaceBold, typefaceRegular, SKColors.White, density,
                                    new IxsaVexTexts(Strings.FeatureResources.IxsaVexEnergetic,
                                        Strings.FeatureResources.IxsaVexRelaxed,
                                        Strings.FeatureResources.IxsaVexBright,
                                        Strings.FeatureResources.IxsaVexWarm,
                                        Strings.FeatureResources.IxsaVexLowTreble,
                                        Strings.FeatureResources.IxsaVexHighTreble,
                                        Strings.FeatureResources.IxsaVexLowBass,
                                        Strings.FeatureResources.IxsaVexHighBass), skbackgroundBitmap, false);
                            }
                        }
                    }
                }

                return _ixsaVexPainter;
            }
        }

        #endregion

        #region Public methods

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The scale detector sees every event first, so a pinch that begins on this event sets
            // _scaling before the drag check.
            _scaleDetector.OnTouchEvent(e);

            if (!_scaling)
            {
                OnDrag(e);
            }

            // Always returns true so the view keeps receiving the rest of the gesture.
            return true;
        }

        public bool OnScale(ScaleGestureDetector detector)
        {
            // Each step passes the running product, not the step factor: steps of 1.1 and 1.2 send
            // 1.1 and then 1.32.
            _owner.Model.Scale(GetScale(detector));
            _owner.RaiseZChanged();
            RequestRender();
            return true;
        }

        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            // Returning false makes the detector drop this gesture, so _scaling stays false and
            // touches keep going to drag handling.
            if (!_owner.PinchEnabled || !_owner.IxsavexEnabled)
            {
                return false;
            }

            // The pan flag is cleared without an EndPan call, so the model gets no end of pan for
            // a drag interrupted by a pinch.
            _isPaning = false;
            _scaling = true;
            _scale = 1;
            _owner.Model.StartScale(_scale);
            _owner.RaiseZChanged();
            RequestRender();
            return true;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
            // GetScale multiplies in the detector's current factor once more before the value is
            // passed to EndScale.
            _owner.Model.EndScale(GetScale(detector));
            _scaling = false;
            _owner.RaiseZChanged();
            RequestRender();
        }

        #endregion

        #region Protected methods

        protected override void OnPaintSurface(SKPaintGLSurfaceEventArgs e)
        {
            // The enabled flag is refreshed on every frame, so a change on the owner shows on the
            // next render.
            _ixsaVexEnabled = _owner.IxsavexEnabled;
            IxsaVexPainter.PaintIxsaVex(e.Surface.Canvas, _owner.Model, _ixsaVexEnabled);
        }
        #endregion

        #region Private methods

        private void Init()
        {
            // WhenDirty draws a frame only after RequestRender, which is why every model change in
            // this class requests one.
            RenderMode = Rendermode.WhenDirty;
            _scaleDetector = new ScaleGestureDetector(Context, this);
        }

        private float GetScale(ScaleGestureDetector detector)
        {
            // Updates the stored factor as well as returning it, so every call changes _scale.
            _scale *= detector.ScaleFactor;

            return _scale;
        }

        private bool OnDrag(MotionEvent e)
        {
            RalvinexPoint point = new RalvinexPoint(e.GetX(), e.GetY());
            // Touch coordinates and the view size are in view pixels; Translate maps them to
            // canvas coordinates using CanvasSize.
            RalvinexPoint size = new RalvinexPoint(Width, Height);

            _ixsaVexEnabled = _owner.IxsavexEnabled;
            // This return counts as handled even though nothing changed; OnTouchEvent ignores the
            // value anyway.
            if (!_ixsaVexEnabled)
            {
                return true;
            }

            var canvasPoint = IxsaVexPainter.Translate(point, size, CanvasSize);

            var momentChanged = false;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // A second Down during an active pan does not restart it. Move and Up are
                    // ignored unless a pan is active, and other actions such as Cancel change
                    // nothing.
                    if (!_isPaning)
                    {
                        _isPaning = true;
                        _owner.Model.StartPan(canvasPoint);
                        momentChanged = true;
                    }
                    break;

                case MotionEventActions.Move:
                    if (_isPaning)
                    {
                        _owner.Model.Pan(canvasPoint);
                        momentChanged = true;
                    }
                    break;

                case MotionEventActions.Up:
                    if (_isPaning)
                    {
                        _owner.Model.EndPan(canvasPoint);
                        _isPaning = false;
                        momentChanged = true;
                    }
                    break;
            }

            // Only real model changes raise the owner's dot position event and request a frame.
            if (momentChanged)
            {
                _owner.RaiseDotPositionChanged();
                RequestRender();
            }

            return momentChanged;
        }
        #endregion
    }
}
