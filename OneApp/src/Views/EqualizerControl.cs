/*
 * Draws and edits a five-band equalizer on a SkiaSharp canvas. Each band has a vertical track, a
 * stick from the middle line to a thumb, and a translucent curve that runs from the first band to
 * the last and peaks at that thumb. Band values live in mutable SliderModel boxes. Touch handling
 * writes those boxes directly and pushes the result out through SliderValuesProperty, while bound
 * values are applied only when no finger is down and the quiet period has passed. Internal values
 * are the negation of public ones, so a public +6 is drawn at the top. Painting caches the canvas
 * size that touch handling uses to map fingers to bands and drag distances to values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using OneApp.ViewModels;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using OneApp.Helpers.Media.Ixsavex;

namespace OneApp.Views
{
    public class EqualizerControl : SKCanvasView
    {
        /// <summary>
        /// Milliseconds after the last finger lifts during which SetSliderValues drops incoming
        /// values, so bound updates arriving right after a drag do not overwrite it.
        /// </summary>
        private const int DelayWithoutUpdates = 500;
        /// <summary>
        /// Thumb radius in dp. It also serves as the 12-unit span of the -6..6 value range when
        /// GetPosition and OnTouch convert between values and pixels, and as a raw control-point
        /// offset in DrawWave.
        /// </summary>
        private const float ThumbRadius = 12;
        /// <summary>
        /// Display density read once in the constructor; ToPx multiplies dp values by it.
        /// </summary>
        private readonly float _dpi;
        private readonly SKPaint _trackPaint = new SKPaint
        {
            Color = SKColor.Parse("#737373"),
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            StrokeWidth = 1,
        };
        private readonly SKPaint _trackPaintDark = new SKPaint
        {
            Color = SKColor.Parse("#737373"),
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            StrokeWidth = 1,
        };
        /// <summary>
        /// The stick paints are built in the constructor because their stroke width depends on _dpi
        /// through ToPx.
        /// </summary>
        private readonly SKPaint _stickPaint;
        private readonly SKPaint _stickPaintDark;
        private readonly SKPaint _ballPaint = new SKPaint
        {
            Color = SKColors.Black,
            IsAntialias = true
        };
        private readonly SKPaint _ballPaintDark = new SKPaint
        {
            Color = SKColors.White,
            IsAntialias = true
        };

        /// <summary>
        /// Canvas size in pixels, cached by OnPaintSurface and read by OnTouch; both stay 0 until
        /// the first paint.
        /// </summary>
        private int _width;
        private int _height;
        /// <summary>
        /// Maps each active touch id to the SliderModel it drags; any entry here makes IsSliding
        /// true.
        /// </summary>
        private readonly Dictionary<long, SliderModel> _currentSliders = new Dictionary<long, SliderModel>();
        /// <summary>
        /// Per touch id, the press location and the band value at press time. Moves are applied
        /// relative to these, and Cancelled or Exited restore the stored value.
        /// </summary>
        private readonly Dictionary<long, (SKPoint point, float value)> _touchStarts = new Dictionary<long, (SKPoint point, float value)>();
        private bool _darkmode = false;
        /// <summary>
        /// UTC time when the last active finger lifted or was cancelled, compared against
        /// DelayWithoutUpdates.
        /// </summary>
        private DateTime _slideEndTime = DateTime.MinValue;

        /// <summary>
        /// Five bands; this count drives layout, hit-testing and how many values the setters copy.
        /// </summary>
        private Model SliderModels { get; } = new Model(new List<SliderModel>
        {
            new SliderModel(),
            new SliderModel(),
            new SliderModel(),
            new SliderModel(),
            new SliderModel()
        });

        /// <summary>
        /// The density is read first because ToPx in the stick paints below depends on it, and
        /// enabling touch events is what makes SkiaSharp call OnTouch.
        /// </summary>
        public EqualizerControl()
        {
            _dpi = (float)DeviceDisplay.MainDisplayInfo.Density;
            EnableTouchEvents = true;
            _stickPaint = new SKPaint
            {
                Color = SKColors.Black,
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = ToPx(2)
            };
            _stickPaintDark = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = ToPx(2)
            };
        }

        /// <summary>
        /// values from -6 to 6
        /// </summary>
        public List<int> SliderValues
        {
            // Public values are the rounded negation of internal ones, e.g. internal 2.6 gives -3.
            get => SliderModels.Values.Select(m => (int)(-Math.Round(m.Value))).ToList();
            set
            {
                // Copies only as many values as both lists have: extra values are ignored and
                // missing ones leave bands unchanged. Unlike the bound path, this setter applies
                // even while sliding.
                for (var i = 0; i < Math.Min(SliderModels.Values.Count, value.Count); i++)
                {
                    SliderModels.Values[i].Value = -value[i];
                }
                InvalidateSurface();
            }
        }

        public bool Darkmode
        {
            get => _darkmode;
            set
            {
                _darkmode = value;
                InvalidateSurface();
            }
        }

        public bool IsSliding => _currentSliders.Any();

        /// <summary>
        /// Two-way bindable counterpart of SliderValues; OnTouch writes it after each move or
        /// release, and external changes arrive through OnSliderValuesChanged.
        /// </summary>
        public static readonly BindableProperty SliderValuesProperty = BindableProperty.Create(
            nameof(SliderValues),
            typeof(List<int>),
            typeof(EqualizerControl),
            new List<int>(),
            BindingMode.TwoWay,
            propertyChanged: OnSliderValuesChanged);

        public static readonly BindableProperty DarkmodeProperty = BindableProperty.Create(
            nameof(Darkmode),
            typeof(bool),
            typeof(EqualizerControl),
            false,
            BindingMode.TwoWay,
            propertyChanged: OnDarkmodeChanged);

        protected override void OnTouch(SKTouchEventArgs e)
        {
            var location = e.Location;
            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    // A second Pressed for a touch id that is already tracked is ignored.
                    if (_currentSliders.ContainsKey(e.Id))
                    {
                        return;
                    }

                    // Picks the band under the finger by splitting the width into equal columns
                    // and clamping to valid indexes, e.g. width 500 and X 230 gives floor(2.3) =
                    // 2, and X past either edge clamps to 0 or 4.
                    var index = (int)Math.Max(0, Math.Min(SliderModels.Values.Count - 1, Math.Floor(location.X / _width * SliderModels.Values.Count)));

                    var model = SliderModels.Values[index];
                    // If another finger already drags this band, the new finger gets a detached
                    // model, so its moves change nothing visible.
                    if (_currentSliders.ContainsValue(model))
                    {
                        model = new SliderModel();
                    }

                    _currentSliders[e.Id] = model;
                    _touchStarts[e.Id] = (location, model.Value);
                    break;
                case SKTouchAction.Moved:
                case SKTouchAction.Released:
                    // Events for touch ids that were not started by a Pressed here are ignored.
                    if (!_currentSliders.TryGetValue(e.Id, out var fingerModel))
                    {
                        return;
                    }

                    var (touchStart, touchStartValue) = _touchStarts[e.Id];
                    // Uses the same pixel span as GetPosition (height minus two thumb radii) over
                    // the 12-unit range, so the thumb follows the finger. E.g. at height 1000 px
                    // and density 2 the span is 952 px, and a 238 px drag down adds 3. Dragging
                    // down raises the internal value, which lowers the public one.
                    var offset = (location.Y - touchStart.Y) / (_height - ToPx(24)) * ThumbRadius;
                    // The clamp to -6..6 is applied to the value at press time plus the total
                    // offset, not to the previous move.
                    fingerModel.Value = Math.Clamp(touchStartValue + offset, -6, 6);

                    if (e.ActionType == SKTouchAction.Released)
                    {
                        _currentSliders.Remove(e.Id);
                        _touchStarts.Remove(e.Id);

                        // The quiet period starts only when the last finger lifts.
                        if (!_currentSliders.Any())
                        {
                            _slideEndTime = DateTime.UtcNow;
                        }
                    }

                    // Notifies the CLR property, then pushes a new list into the bindable
                    // property. While a finger is down, or within DelayWithoutUpdates after the
                    // last one lifted, OnSliderValuesChanged does not write that list back into
                    // the models.
                    OnPropertyChanged(nameof(SliderValues));
                    SetValue(SliderValuesProperty, SliderValues);

                    break;
                case SKTouchAction.Cancelled:
                case SKTouchAction.Exited:
                    // A cancelled or exited touch reverts its band to the value it had at press
                    // time.
                    if (_currentSliders.TryGetValue(e.Id, out var currentModel))
                    {
                        currentModel.Value = _touchStarts[e.Id].value;
                    }
                    _touchStarts.Remove(e.Id);
                    _currentSliders.Remove(e.Id);// We do not want the current sliders to be updated by events while we are sliding, because it will produce noise in the audio

                    if (!_currentSliders.Any())
                    {
                        _slideEndTime = DateTime.UtcNow;
                    }
                    break;
            }

            // Every touch event repaints. Handled must be true for SkiaSharp to keep delivering
            // Moved and Released events for the touch.
            InvalidateSurface();
            e.Handled = true;
            base.OnTouch(e);
        }

        /// <summary>
        /// For each band, draws the track, then its wave, then its stick and thumb, so a band's
        /// wave can cover the sticks of the bands before it.
        /// </summary>
        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(Darkmode ? SKColors.Black : SKColors.White);
            // Stores the pixel size for GetPosition and OnTouch.
            _width = canvas.DeviceClipBounds.Width;
            _height = canvas.DeviceClipBounds.Height;

            // Main line
            var middleHeight = _height / 2;
            canvas.DrawLine(new SKPoint(GetPosition(0).x, middleHeight), new SKPoint(GetPosition(SliderModels.Values.Count - 1).x, middleHeight), Darkmode ? _trackPaintDark : _trackPaint);

            using var wavePaint = new SKPaint
            {
                Color = GetColor().WithAlpha(80),
                Style = SKPaintStyle.Fill,
                StrokeWidth = 0,
                IsAntialias = true
            };

            for (int i = 0; i < SliderModels.Values.Count; i++)
            {
                DrawTracks(canvas, i);
                DrawWave(canvas, i, wavePaint);
                DrawSlider(canvas, i);
            }

            base.OnPaintSurface(e);
        }

        /// <summary>
        /// Draws one band's vertical track, from 16 dp below the top to one thumb radius above the
        /// bottom.
        /// </summary>
        private void DrawTracks(SKCanvas canvas, int index)
        {
            var (x, y) = GetPosition(index);
            canvas.DrawLine(new SKPoint(x, ToPx(16)), new SKPoint(x, _height - ToPx(ThumbRadius)), Darkmode ? _trackPaintDark : _trackPaint);
        }

        private void DrawSlider(SKCanvas canvas, int index)
        {
            var (x, y) = GetPosition(index);

            // The stick runs from the vertical middle to the thumb center.
            var startPoint = new SKPoint(x, _height / 2);
            var stickPoint = new SKPoint(x, y);

            canvas.DrawLine(startPoint, stickPoint, Darkmode ? _stickPaintDark : _stickPaint);
            canvas.DrawCircle(stickPoint, ToPx(ThumbRadius), Darkmode ? _ballPaintDark : _ballPaint);
        }

        /// <summary>
        /// Builds a closed shape along the middle line from the first band to the last, rising or
        /// falling to this band's thumb through two cubic curves. Their inner control points sit 12
        /// units to either side of the thumb. With the translucent fill, this gives one hump per
        /// band.
        /// </summary>
        private void DrawWave(SKCanvas canvas, int index, SKPaint wavePaint)
        {
            var originX = GetPosition(0).x;
            var endX = GetPosition(SliderModels.Values.Count - 1).x;
            var (x, y) = GetPosition(index);
            var middleHeight = _height / 2f;

            var path = new SKPath();
            path.MoveTo(originX, middleHeight);

            path.CubicTo(x, middleHeight, x - ThumbRadius, y, x, y);
            path.CubicTo(x + ThumbRadius, y, x, middleHeight, endX, middleHeight);

            path.LineTo(originX, middleHeight);

            canvas.DrawPath(path, wavePaint);
        }

        /// <summary>
        /// x spaces the bands evenly with an empty slot at each side, using integer division: width
        /// 1000 and 5 bands give 166, so x is 166, 332, 498, 664 and 830. y maps -6 to one thumb
        /// radius below the top and +6 to one thumb radius above the bottom, so 0 lands at the
        /// middle.
        /// </summary>
        private (float x, float y) GetPosition(int index)
        {
            var model = SliderModels.Values[index];
            var x = (index + 1) * (_width / (SliderModels.Values.Count + 1));
            var y = ToPx(ThumbRadius) + (model.Value + 6) / ThumbRadius * (_height - 2 * ToPx(ThumbRadius));
            return (x, y);
        }

        /// <summary>
        /// Ignores bound values while a finger is down; otherwise negates them into internal form
        /// and hands them to SetSliderValues, which may still drop them during the quiet period.
        /// </summary>
        private static void OnSliderValuesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EqualizerControl control)
            {
                if (newValue is List<int> newValues && !control.IsSliding)
                {
                    control.SetSliderValues(newValues.Select(i => -i).ToList());
                }
            }
        }

        private static void OnDarkmodeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EqualizerControl control && newValue is bool darkmode)
            {
                control.Darkmode = darkmode;
            }
        }

        /// <summary>
        /// Drops the whole update if less than DelayWithoutUpdates has passed since the last finger
        /// lifted. Because _slideEndTime starts at MinValue, updates before any drag apply.
        /// </summary>
        private void SetSliderValues(List<int> values)
        {
            if (DateTime.UtcNow - _slideEndTime < TimeSpan.FromMilliseconds(DelayWithoutUpdates))
            {
                return;
            }

            for (var i = 0; i < Math.Min(SliderModels.Values.Count, values.Count); i++)
            {
                SliderModels.Values[i].Value = values[i];
            }
            InvalidateSurface();
        }

        private float ToPx(float dp)
        {
            return dp * _dpi;
        }

        /// <summary>
        /// Asks IxsavexColorCreator for the wave color from the public values; the flag says
        /// whether the three components are RGB bytes or HSV.
        /// </summary>
        private SKColor GetColor()
        {
            var (components, hsv) = IxsavexColorCreator.GetEqualizerColorElements(SliderValues);
            if (!hsv)
            {
                var (r, g, b) = components;
                return new SKColor((byte)r, (byte)g, (byte)b);
            }
            else
            {
                var (h, s, v) = components;
                return SKColor.FromHsv(h, s, v);
            }
        }

        /// <summary>
        /// Mutable box, so the same instance can be shared between the band list and
        /// _currentSliders; ContainsValue compares these boxes by reference.
        /// </summary>
        private class SliderModel
        {
            public float Value { get; set; }
        }

        private class Model
        {
            public List<SliderModel> Values { get; }

            public Model(List<SliderModel> values)
            {
                Values = values;
            }
        }
    }
}
