namespace OneApp.Controls.Views.Media;

/// <summary>
/// Animates a label's text as "text", "text.", "text..", "text..." in turn every half second
/// while started; stopping puts the plain text back.
/// </summary>
public class LabelDotLoadingAnimation
{
    private const int MaxDots = 3;

    private readonly Label _label;
    private readonly string _text;
    private IDispatcherTimer? _timer;
    private int _dots;

    public LabelDotLoadingAnimation(Label label, string text)
    {
        _label = label;
        _text = text;
    }

    public void Start()
    {
        Stop();
        _dots = 0;
        _label.Text = _text;
        _timer = _label.Dispatcher.CreateTimer();
        _timer.Interval = TimeSpan.FromMilliseconds(500);
        _timer.Tick += OnTick;
        _timer.Start();
    }

    public void Stop()
    {
        if (_timer is not null)
        {
            _timer.Stop();
            _timer.Tick -= OnTick;
            _timer = null;
        }

        _label.Text = _text;
    }

    private void OnTick(object? sender, EventArgs e)
    {
        _dots = (_dots + 1) % (MaxDots + 1);
        _label.Text = _text + new string('.', _dots);
    }
}
