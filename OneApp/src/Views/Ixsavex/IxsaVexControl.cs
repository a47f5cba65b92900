/*
 * Keeps a draggable, resizable dot and converts its position between two coordinate spaces.
 * IxsaVexCanvasModel stores the dot's centre inside a unit circle, along with its radius. Pan and
 * scale gestures each follow the same sequence: a start, zero or more updates, then an end or a
 * cancel, with the start capturing the state that later updates are measured from. IxsaVexControl
 * exposes the model through bindable properties. DotPosition and ZValue written from outside are
 * pushed into the model, while RaiseDotPositionChanged and RaiseZChanged publish model changes
 * back out, the latter as a value normalized over the 1.2 to 3.5 radius range.
 */
using OneApp.Helpers.Media.Ixsavex;
using OneApp.Interfaces;
using OneApp.Utilities;

namespace OneApp.Views.Ixsavex
{
    public class IxsaVexCanvasModel
    {
        private RalvinexPoint dotCenter = new RalvinexPoint(0f, 0f);
        public float DotRadius { get; set; } = 1.0f;

        /// <summary>
        /// Every write, including pans and cancels, passes through SnapIfClose, so a centre within
        /// 0.07 of the origin becomes exactly (0,0).
        /// </summary>
        public RalvinexPoint DotCenter
        {
            get => dotCenter;
            set => dotCenter = SnapIfClose(value, new RalvinexPoint(0f, 0f));
        }

        public RalvinexPoint? OriginalCenter { get; set; } = null;

        /// <summary>
        /// Public point space: the stored centre rotated by 90 and mapped by
        /// IxsaVexMath.ToSquareCoords. The setter undoes these steps in reverse order, applying
        /// ToCircleCoords and then a -90 rotation.
        /// </summary>
        public RalvinexPoint IxsaVexPoint
        {
            get => IxsaVexMath.ToSquareCoords(IxsaVexMath.Rotate(DotCenter, 90));
            set => DotCenter = IxsaVexMath.Rotate(IxsaVexMath.ToCircleCoords(value), -90);
        }

        /// <summary>
        /// Same conversion as IxsaVexPoint, applied to the optional OriginalCenter; null passes
        /// through as null in both directions.
        /// </summary>
        public RalvinexPoint? OriginalPoint
        {
            get => OriginalCenter is RalvinexPoint originalCenter ? IxsaVexMath.ToSquareCoords(IxsaVexMath.Rotate(originalCenter, 90)) : null;
            set => OriginalCenter = value is RalvinexPoint point ? IxsaVexMath.Rotate(IxsaVexMath.ToCircleCoords(point), -90) : null;
        }

        #region Pan

        private RalvinexPoint? _startPan;

        private RalvinexPoint? _startPanDot;

        /// <summary>
        /// Arms the pan only when the touch lands near the dot; otherwise both start fields stay
        /// null, and Pan and EndPan do nothing.
        /// </summary>
        public void StartPan(RalvinexPoint point)
        {
            if (NearDot(point))
            {
                _startPan = point;
                _startPanDot = this.DotCenter;
            }
        }
        public void Pan(RalvinexPoint point)
        {
            DoPan(point);
        }

        /// <summary>
        /// Applies the last position, then disarms, so a later Pan without a new StartPan is
        /// ignored.
        /// </summary>
        public void EndPan(RalvinexPoint point)
        {
            DoPan(point);
            _startPan = null;
            _startPanDot = null;
        }

        /// <summary>
        /// Restores the centre captured at StartPan; the point argument is not used.
        /// </summary>
        public void CancelPan(RalvinexPoint point)
        {
            if (_startPanDot is RalvinexPoint startPanDot)
            {
                DotCenter = startPanDot;
            }
            _startPan = null;
            _startPanDot = null;
        }

        private RalvinexPoint SnapIfClose(RalvinexPoint value, RalvinexPoint point)
        {
            if ((value - point).Length < 0.07)
                return point;
            else
                return value;
        }

        private void DoPan(RalvinexPoint point)
        {
            if (_startPan is RalvinexPoint startPan && _startPanDot is RalvinexPoint startPanDot)
            {
                // Moves the dot by the drag offset from the start, then clamps it to the unit
                // circle. For example, start (0.5,0) and drag (0.4,0.6) give (0.9,0.6), of length
                // about 1.08, normalized to about (0.83,0.55).
                var dotCenter = startPanDot + (point - startPan);
                const float radius = 1.0f;
                if (dotCenter.Length > radius)
                {
                    dotCenter = dotCenter.Normalized * radius;
                }
                DotCenter = dotCenter;
            }
        }

        #endregion

        #region Scale

        private float? _startScale;

        /// <summary>
        /// Captures the current radius and ignores the argument, because DoScale treats each later
        /// scale as a cumulative factor applied to this start value.
        /// </summary>
        public void StartScale(float scale)
        {
            _startScale = DotRadius;
        }

        public void Scale(float scale)
        {
            DoScale(scale);
        }

        public void EndScale(float scale)
        {
            DoScale(scale);
            _startScale = null;
        }

        public void CancelScale(float scale)
        {
            if (_startScale is float startScale)
            {
                DotRadius = startScale;
            }
            _startScale = null;
        }

        private void DoScale(float scale)
        {
            if (_startScale is float startScale)
            {
                // A start radius of 2.0 with factor 2 gives 4.0, clamped to 3.5; factor 0.5 gives
                // 1.0, raised to 1.2.
                var dotRadius = startScale * scale;
                DotRadius = Math.Max(1.2f, Math.Min(3.5f, dotRadius));
            }
        }

        #endregion

        /// <summary>
        /// The hit radius is an eighth of DotRadius but at least 0.2: radius 1.2 gives 0.15, so 0.2
        /// is used, while radius 3.5 gives about 0.44.
        /// </summary>
        private bool NearDot(RalvinexPoint point)
        {
            var distance = (point - DotCenter).Length;
            var radius = DotRadius / 8;
            return distance <= Math.Max(0.2, radius);
        }
    }

    public class IxsaVexControl : View, IIxsavexControl
    {
        public Command<float> ZChangedCommand { get; set; }  //This will be fired when necessary to apply a hw adjustment for z axis

        public static readonly BindableProperty DotPositionProperty = BindableProperty.Create(nameof(DotPosition), typeof(RalvinexPoint), typeof(IxsaVexControl), null, BindingMode.OneWay, null, OnDotPositionChanged);
        /// <summary>
        /// The getter reads the model, not the stored bindable value, so it reflects pans made
        /// since the last set.
        /// </summary>
        public RalvinexPoint DotPosition
        {
            get => Model.IxsaVexPoint;
            set => SetValue(DotPositionProperty, value);
        }

        public RalvinexPoint? OriginalPosition
        {
            get => Model.OriginalPoint;
            set
            {
                Model.OriginalPoint = value;
                OnPropertyChanged(nameof(OriginalPosition));
            }
        }

        public static readonly BindableProperty ZValueProperty = BindableProperty.Create(nameof(ZValue), typeof(float), typeof(IxsaVexControl), null, BindingMode.OneWay, null, OnZValueChanged);
        public float ZValue
        {
            get => (float)GetValue(ZValueProperty);
            set => SetValue(ZValueProperty, value);
        }

        public static readonly BindableProperty PinchEnabledProperty = BindableProperty.Create(nameof(PinchEnabled), typeof(bool), typeof(IxsaVexControl), null, BindingMode.OneWay, null, null);
        public bool PinchEnabled
        {
            get => (bool)GetValue(PinchEnabledProperty);
            set => SetValue(PinchEnabledProperty, value);
        }

        private bool _ixsaVexEnabled = true;
        public bool IxsavexEnabled
        {
            get => _ixsaVexEnabled;
            set
            {
                _ixsaVexEnabled = value;
                OnPropertyChanged(nameof(IxsavexEnabled));
            }
        }

        private readonly IxsaVexCanvasModel _model = new IxsaVexCanvasModel();
        public IxsaVexCanvasModel Model => _model;

        /// <summary>
        /// Maps DotRadius over the same 1.2 to 3.5 range the scale clamp uses, through
        /// IxsaVexMath.Normalize, and hands the result to ZChangedCommand if one is set.
        /// </summary>
        public void RaiseZChanged() // Yes, it should be this way
        {
            var z = IxsaVexMath.Normalize(Model.DotRadius, 1.2f, 3.5f, false);
            this.ZChangedCommand?.Execute(z);
        }

        /// <summary>
        /// Any resulting OnDotPositionChanged call finds the coordinates equal to the model's and
        /// skips writing back, so the change only flows out to bindings.
        /// </summary>
        public void RaiseDotPositionChanged() // Yes, it should be this way
        {
            this.DotPosition = Model.IxsaVexPoint;
        }

        private static void OnDotPositionChanged(BindableObject? bindable, object? oldValue, object? newValue)
        {
            if (bindable is IxsaVexControl control && newValue is RalvinexPoint newPoint)
            {
                if (newPoint.X != control.Model.IxsaVexPoint.X || newPoint.Y != control.Model.IxsaVexPoint.Y)
                {
                    control.Model.IxsaVexPoint = newPoint;
                }
            }
        }

        private static void OnZValueChanged(BindableObject? bindable, object? oldValue, object? newValue)
        {
            if (bindable is IxsaVexControl control && newValue is float newZ)
            {
                // Inverse of RaiseZChanged: maps the incoming z back to a radius over the same 1.2
                // to 3.5 range, and writes it to the model only when it differs.
                var value = IxsaVexMath.DeNormalize(newZ, 1.2f, 3.5f, false);
                if (value != control.Model.DotRadius)
                {
                    control.Model.DotRadius = value;
                }
            }
        }
    }
}
