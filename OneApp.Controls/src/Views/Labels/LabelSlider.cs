/*
 * Scrolls a single-line label sideways like a marquee when it is wider than the slider, and leaves
 * it still otherwise. Size changes of the slider or the label pad the label with the slider's
 * width on both sides and restart a 20 ms timer. After 30 idle ticks, each tick moves the view one
 * unit and wraps back to the start. The timer stops on Unloaded, and sizes are checked again on
 * Loaded.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Controls.Helpers.Accessibility;
using Timer = System.Timers.Timer;

namespace OneApp.Controls.Views.Labels;

public class LabelSlider : ScrollView
{
    public string Text => _label.Text;

    private LabelBase _label;
    private int _waitTicks;
    private Timer _timer = new Timer(20);
    private double _width = -1;
    private double _labelWidth = -1;

    public LabelSlider(LabelBase label)
    {
        label.LineBreakMode = LineBreakMode.NoWrap;
        label.MaxLines = 1;

        _label = label;
        
        Content = _label;
        Orientation = ScrollOrientation.Horizontal;
        InputTransparent = true;
        HorizontalScrollBarVisibility = ScrollBarVisibility.Never;

        _label.SizeChanged += OnLabelSizeChanged;
        _timer.Elapsed += OnTimeElapsed;
        _timer.AutoReset = true;
        Loaded += (s, e) => CheckLabelSizeInView();
        Unloaded += (s, e) => _timer.Stop();

        this.SetValue(AccessibilityBehaviour.DescriptionProperty, label.Text);
    }

    public void SetText(string text)
    {
        _label.Text = text;
        this.SetValue(AccessibilityBehaviour.DescriptionProperty, text);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (_width != width)
        {
            _width = width;
            _label.MinimumWidthRequest = width;
            CheckLabelSizeInView();
        }
    }

    private void OnLabelSizeChanged(object? sender, EventArgs e)
    {
        if (Width > 0 && _label.Width > 0 && _label.Width != _labelWidth)
        {
            _timer.Stop();

            if (_label.Width - Width > 0)
            {
                _label.Margin = new Thickness(_width, _label.Margin.Top, _width, _label.Margin.Bottom);
                ScrollToAsync(_width, 0, false);

                _waitTicks = 0;
                _timer.Start();
            }
            else
            {
                _label.Margin = new Thickness(0, _label.Margin.Top, 0, _label.Margin.Bottom);
            }

            _labelWidth = _label.Width;
        }
    }

    private void CheckLabelSizeInView()
    {
        if (_label.Width == -1 || Width == -1)
        {
            return;
        }

        _timer.Stop();

        if (_label.Width - Width > 0)
        {
            _label.Margin = new Thickness(_width, _label.Margin.Top, _width, _label.Margin.Bottom);

            _waitTicks = 0;
            _timer.Start();
        }
        else
        {
            _label.Margin = new Thickness(0, _label.Margin.Top, 0, _label.Margin.Bottom);
        }
    }

    [SuppressMessage("Interoperability", "CA1416", Justification = "Ignore platform errors")]
    private void OnTimeElapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        // At a 20 ms interval, 30 ticks give about 600 ms before scrolling starts. The counter
        // resets only when the timer restarts, so there is no pause after wrapping back to 0.
        if (_waitTicks < 30)
        {
            _waitTicks += 1;
        }
        else
        {
            // System.Timers.Timer raises Elapsed off the UI thread, so the scroll calls are
            // marshalled onto the main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Wraps at the end of the padded content. For a 100-wide slider and a 250-wide
                // label the limit is 349, so the view jumps from 349 back to 0.
                if (ScrollX >= _label.Width + Width - 1)
                {
                    ScrollToAsync(0, 0, false);
                }
                else
                {
                    ScrollToAsync(ScrollX + 1, 0, false);
                }
            });
        }
    }
}
