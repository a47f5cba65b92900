/*
 * Declares one asynchronous call that sends an integer charge limit to the product and reports
 * success as a bool.
 */
namespace OneApp.Core.Interfaces.Product.Battery
{
    public interface IProductAdaptiveBatteryManager
    {
        Task<bool> SetChargeLimitAsync(int chargeLimit);
    }
}
