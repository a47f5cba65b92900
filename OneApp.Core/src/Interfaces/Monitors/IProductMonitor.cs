using OneApp.Core.Interfaces.Managers;

namespace OneApp.Core.Interfaces.Monitors
{
    /// <summary>
    /// Monitor the current product's various actions
    /// </summary>
    public interface IProductMonitor
    {
        /// <summary>
        /// Is the product monitor started
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// All feature monitors should use this for product list management and feature merges
        /// </summary>
        /// <param name="productList">All products fetched from cloud and bonjour discoveries</param>
        void RegisterProductList(IProductList productList);

        /// <summary>
        /// Starts the product monitor
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the product monitor
        /// </summary>
        void Stop();
    }
}
