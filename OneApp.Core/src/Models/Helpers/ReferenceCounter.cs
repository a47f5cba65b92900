using System;
using System.Reactive.Disposables;

namespace OneApp.Core.Models.Helpers;

/// <summary>
/// Counts the holders of a resource. Each read of <see cref="IncreaseCounter"/> adds one holder and
/// returns the handle that removes it again; the callback hears when the first holder arrives
/// (true) and when the last one leaves (false).
/// </summary>
public class ReferenceCounter
{
    private readonly object _lock = new();
    private readonly Action<bool>? _activeChanged;
    private int _count;

    public ReferenceCounter()
    {
    }

    public ReferenceCounter(Action<bool> activeChanged)
    {
        _activeChanged = activeChanged;
    }

    public bool IsActive
    {
        get
        {
            lock (_lock)
            {
                return _count > 0;
            }
        }
    }

    public IDisposable IncreaseCounter
    {
        get
        {
            lock (_lock)
            {
                _count++;
                if (_count == 1)
                {
                    _activeChanged?.Invoke(true);
                }
            }

            return Disposable.Create(Decrease);
        }
    }

    private void Decrease()
    {
        lock (_lock)
        {
            _count--;
            if (_count == 0)
            {
                _activeChanged?.Invoke(false);
            }
        }
    }
}
