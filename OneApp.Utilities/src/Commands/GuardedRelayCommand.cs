using System.Windows.Input;
using OneApp.Logging;

namespace OneApp.Utilities.Commands;

/// <summary>
/// A command that cannot run again while it is running, so a double tap starts one execution.
/// A failure of the action is logged, not thrown.
/// </summary>
public class GuardedRelayCommand : ICommand
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(GuardedRelayCommand));
    private readonly Func<Task> _execute;
    private readonly Func<bool>? _canExecute;
    private readonly TimeSpan _minLoadingTime;
    private int _isExecuting;

    public GuardedRelayCommand(Action execute, Func<bool>? canExecute = null)
        : this(() =>
        {
            execute();
            return Task.CompletedTask;
        }, canExecute)
    {
    }

    public GuardedRelayCommand(Func<Task> execute, Func<bool>? canExecute = null)
    {
        _execute = execute;
        _canExecute = canExecute;
    }

    /// <summary>
    /// The command stays guarded for at least minLoadingTime, even when the action ends sooner,
    /// so repeated taps within that time start nothing.
    /// </summary>
    public GuardedRelayCommand(Action execute, TimeSpan minLoadingTime) : this(execute) => _minLoadingTime = minLoadingTime;

    public GuardedRelayCommand(Func<Task> execute, TimeSpan minLoadingTime) : this(execute) => _minLoadingTime = minLoadingTime;

    /// <summary>
    /// minLoadingTime in milliseconds.
    /// </summary>
    public GuardedRelayCommand(Action execute, int minLoadingTime) : this(execute, TimeSpan.FromMilliseconds(minLoadingTime))
    {
    }

    public GuardedRelayCommand(Func<Task> execute, int minLoadingTime) : this(execute, TimeSpan.FromMilliseconds(minLoadingTime))
    {
    }

    public event EventHandler? CanExecuteChanged;

    public bool IsExecuting => _isExecuting == 1;

    public bool CanExecute(object? parameter)
    {
        return !IsExecuting && (_canExecute?.Invoke() ?? true);
    }

    public void Execute(object? parameter)
    {
        _ = ExecuteAsync();
    }

    public async Task ExecuteAsync()
    {
        if ((_canExecute != null && !_canExecute()) || Interlocked.CompareExchange(ref _isExecuting, 1, 0) != 0)
        {
            return;
        }

        RaiseCanExecuteChanged();
        var startedAt = DateTime.UtcNow;
        try
        {
            await _execute();
            var remaining = _minLoadingTime - (DateTime.UtcNow - startedAt);
            if (remaining > TimeSpan.Zero)
            {
                await Task.Delay(remaining);
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Command failed");
        }
        finally
        {
            Interlocked.Exchange(ref _isExecuting, 0);
            RaiseCanExecuteChanged();
        }
    }

    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
