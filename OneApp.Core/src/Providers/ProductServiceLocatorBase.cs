using OneApp.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace OneApp.Core.Providers
{
    /// <summary>
    /// RULES:
    /// - new instance is created when calling Resolve or through constructor injection when it is needed.
    /// - instance is cached so it's not instantiated more than once -> singleton with lazy instantiation.
    /// - only cache instances that are not IDisposable. Store IDisposable instance, but prefer not to create any.
    /// - for dependant services, inject lazy instances or call Resolve in constructor.
    /// - if you have circular dependency (A needs B, B needs A), inject lazy wrapper (Lazy<X>) or look into configuring singleton in services.
    /// - exception: IDisposable instances are just a container for other services and are always registered. Especially APIs are like this.
    /// </summary>
    public abstract class ProductServiceLocatorBase
    {
        /// <summary>
        /// Holds Lazy&lt;T&gt; wrappers keyed by requested type, so each service is created at most
        /// once per locator.
        /// </summary>
        private readonly ConcurrentDictionary<Type, object> _lazyInstanceMap = new();

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductServiceLocatorBase));

        protected abstract Dictionary<Type, Func<object>> CreationMap { get; }

        /// <summary>
        /// Disposes only cached values that are IDisposable themselves; Lazy wrappers are not
        /// IDisposable, so their created instances are not reached here.
        /// </summary>
        public void Dispose()
        {
            foreach (var kvp in _lazyInstanceMap)
            {
                (kvp.Value as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Constructs an instance of requested type if it's not already cached.
        /// </summary>
        /// <returns>Instance</returns>
        public T Resolve<T>()
        {
            return Lazy<T>().Value;
        }

        // for now, this is used only in mocks where we have SUT in different config
        public T Register<T>(T instance)
        {
            // Overwrites any existing entry for T, so later Resolve calls return this instance.
            _lazyInstanceMap[typeof(T)] = new Lazy<T>(() => instance);
            return instance;
        }

        private Lazy<T> Lazy<T>()
        {
            try
            {
                // The cached object is always a Lazy<T> for the same T, so the cast holds.
                if (_lazyInstanceMap.TryGetValue(typeof(T), out var cachedLazy))
                {
                    return (Lazy<T>) cachedLazy;
                }

                if (CreationMap.TryGetValue(typeof(T), out var creationFunc))
                {
                    // The creation function runs on first Value access, not here.
                    var lazy = new Lazy<T>(() => (T) creationFunc());
                    // Two threads missing the cache together may each store a wrapper; the last
                    // write wins.
                    _lazyInstanceMap[typeof(T)] = lazy;
                    return lazy;
                }

                // Unregistered types fail loudly; the error is logged and rethrown below.
                throw new Exception($"No matching registration found for {typeof(T)}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failed to load instance of {typeof(T)}");
                throw;
            }
        }
    }
}
