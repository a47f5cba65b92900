/*
 * Contract with a single call that bootstraps the platform at start.
 */
namespace OneApp.Managers;

public interface IPlatformStartFlowManager
{
    void BootstrapPlatform();
}
