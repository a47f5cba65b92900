/*
 * Contract for registering and resolving instances by type, which is also disposable.
 */
namespace OneApp.Dratedex.Providers;

public interface IDratedexProductServiceLocator : IDisposable
{
    T Register<T>(T instance);
    T Resolve<T>();
}
