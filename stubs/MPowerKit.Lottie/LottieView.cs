// Stand-in for MPowerKit.Lottie (not served): a Lottie animation is drawn by the platform renderer,
// which this machine lacks. This plain view holds the values it is given (source, range, speed,
// repeat settings) and whether it was told to play; it draws nothing, so AnimationFinished is
// never raised.
using Microsoft.Maui.Controls;

namespace MPowerKit.Lottie;

public class LottieView : View
{
    private ImageSource? _source;
    private bool _autoPlay;
    private bool _cacheComposition;
    private int _animationFrame;
    private int _minFrame;
    private int _maxFrame;
    private float _progress;
    private float _minProgress;
    private float _maxProgress;
    private float _speed = 1f;
    private int _repeatCount;
    private RepeatMode _repeatMode;

    public event EventHandler? AnimationFinished;

    internal bool IsPlaying { get; private set; }

    public ImageSource? Source { get => _source; set => Set(ref _source, value); }

    public bool AutoPlay { get => _autoPlay; set => Set(ref _autoPlay, value); }

    public bool CacheComposition { get => _cacheComposition; set => Set(ref _cacheComposition, value); }

    public int AnimationFrame { get => _animationFrame; set => Set(ref _animationFrame, value); }

    public int MinFrame { get => _minFrame; set => Set(ref _minFrame, value); }

    public int MaxFrame { get => _maxFrame; set => Set(ref _maxFrame, value); }

    public float Progress { get => _progress; set => Set(ref _progress, value); }

    public float MinProgress { get => _minProgress; set => Set(ref _minProgress, value); }

    public float MaxProgress { get => _maxProgress; set => Set(ref _maxProgress, value); }

    public float Speed { get => _speed; set => Set(ref _speed, value); }

    public int RepeatCount { get => _repeatCount; set => Set(ref _repeatCount, value); }

    public RepeatMode RepeatMode { get => _repeatMode; set => Set(ref _repeatMode, value); }

    public void Play() => IsPlaying = true;

    public void Stop() => IsPlaying = false;

    private void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        field = value;
        OnPropertyChanged(propertyName);
    }
}
