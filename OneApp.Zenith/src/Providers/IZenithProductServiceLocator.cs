/*
 * Disposable contract for registering instances and resolving them by generic type.
 */
using System;

namespace OneApp.Zenith.Providers;

public interface IZenithProductServiceLocator :IDisposable
{
    T Register<T>(T instance);
    T Resolve<T>();
}
