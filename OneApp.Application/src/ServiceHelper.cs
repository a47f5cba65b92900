using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Logging;

namespace OneApp.Application;

/// <summary>
/// Service helper, provides convenient access to the service provider
/// </summary>
public static class ServiceHelper
{
    private static readonly Lazy<ILogger> _logger = new(() => LoggerFactory.CreateLogger(nameof(ServiceHelper)));

    /// <summary>
    /// Gets the current service provider
    /// </summary>
    public static IServiceProvider Services { get; private set; } = null!;

    private static ILogger Logger => _logger.Value;

    /// <summary>
    /// init the service provider. 
    /// </summary>
    /// <param name="serviceProvider"></param>
    public static void Initialize(IServiceProvider serviceProvider)
    {
        // Must run before any GetService call, because Services starts as null and calling
        // GetService before that throws.
        Services = serviceProvider;
    }

    /// <summary>
    /// Gets a required service
    /// </summary>
    /// <typeparam name="T">the type of the service to get</typeparam>
    /// <returns></returns>
    public static T GetService<T>()
        where T : notnull
    {
        try
        {
            // A missing registration is turned into an exception here so it goes through the same
            // fatal logging and debugger break as resolution errors.
            T? service = Services.GetService<T>() ?? throw new InvalidOperationException("Service not found: " + typeof(T).FullName);
            // The null check above guarantees a value; the null-forgiving operator only quiets the
            // compiler.
            return service!;
        }
        catch (Exception e)
        {
            Logger.Fatal(e, e.Message);
            // Break only has an effect when a debugger is attached; the exception is rethrown
            // either way, so callers still see it.
            Debugger.Break(); //in case we haven't set up error catching in a debugger, this enables us to see the exception in a debugger if one is attached
            throw;
        }
    }

    /// <summary>
    /// Gets a service based on an Action
    /// </summary>
    /// <typeparam name="T">The type of the service to get</typeparam>
    /// <param name="action"></param>
    /// <returns></returns>
    public static T GetService<T>(Action action)
        where T : notnull
    {
        try
        {
            // T is never registered directly here; a Func<Action, T> factory must be registered,
            // and the action is passed to it on every call.
            var factory = Services.GetService<Func<Action, T>>() 
                ?? throw new InvalidOperationException("Service not found: " + typeof(T).FullName);
            return factory(action);
        }
        catch (Exception e)
        {
            Logger.Fatal(e, e.Message);
            Debugger.Break(); 
            throw;
        }
    }

    /// <summary>
    /// Get a service based on a boolean.
    /// </summary>
    /// <typeparam name="T">the service to get</typeparam>
    /// <param name="boolean">the boolean determining which iutem to retrieve</param>
    /// <returns></returns>
    public static T GetService<T>(bool boolean)
        where T : notnull
    {
        try
        {
            // Resolves a registered Func<bool, T> factory; the flag chooses which instance the
            // factory returns.
            var factory = Services.GetService<Func<bool, T>>()
                ?? throw new InvalidOperationException("Service not found: " + typeof(T).FullName);
            return factory(boolean);
        }
        catch (Exception e)
        {
            Logger.Fatal(e, e.Message);
            Debugger.Break();
            throw;
        }
    }
}
