namespace OneApp.Utilities.Threading;

/// <summary>
/// Class for guarding methods from being called simultaneously/concurrently
/// </summary>
public class SynchronizedAccessGuard
{
    private const int IsRunningValue = 1;
    private const int IsNotRunningValue = 0;

    private int _guardValue = IsNotRunningValue;

    /// <summary>
    /// Checks if the scope to be guarded has been entered. If not increments the guard-value to indicate that one thread has entered
    /// </summary>
    /// <returns>True if location is entered first time, false if it has already been entered by another thread</returns>
    public bool TryAccessGuard()
    {
        // Atomically changes 0 to 1; only the one caller that sees 0 gets true, and every other
        // caller gets false until Exit runs.
        return Interlocked.CompareExchange(ref _guardValue, IsRunningValue, IsNotRunningValue) == IsNotRunningValue;
    }

    /// <summary>
    /// Used to indicate to the guard that the scope to be guarded is no longer entered
    /// </summary>
    public void Exit()
    {
        // Sets the value unconditionally, so Exit should only be called by the caller whose
        // TryAccessGuard returned true.
        Interlocked.Exchange(ref _guardValue, IsNotRunningValue);
    }
}
