/*
 * Forwards AppDomain unhandled exceptions and unobserved task exceptions to one static event,
 * attaching both hooks when the class is first used.
 */
namespace OneApp.Handlers;

public static class GlobalExceptions
{
    public static event UnhandledExceptionEventHandler? UnhandledException;

    static GlobalExceptions()
    {
        AppDomain.CurrentDomain.UnhandledException += (sender, args)
            => UnhandledException?.Invoke(sender, args);

        TaskScheduler.UnobservedTaskException += (sender, args) =>
        {
            // Unobserved task faults are reported as non-terminating.
            UnhandledException?.Invoke(sender, new UnhandledExceptionEventArgs(args.Exception, false));
            args.SetObserved();
        };
    }
}
