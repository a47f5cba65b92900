/*
 * Register and Resolve pair instances with types, and the locator is disposable.
 */
namespace OneApp.Mozart.Providers;
public interface IMozartProductServiceLocator : IDisposable
{
  public T Register<T>(T instance);

  public T Resolve<T>();
}
