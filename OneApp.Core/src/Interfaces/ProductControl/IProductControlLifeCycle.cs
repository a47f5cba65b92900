/*
 * Lifecycle hooks for a product control. One async check decides whether it should load, and void
 * callbacks cover initialization, loading, unloading and online or offline changes.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.ProductControl
{
    public interface IProductControlLifeCycle
    {
        Task<bool> OnCheckIfShouldLoad();

        void OnInitialize();

        void OnLoad();

        void OnUnload();

        void OnProductChangedToOffline();

        void OnProductChangedToOnline();
    }
}
