/*
 * Reads and changes tone touch settings. The current model is exposed as a lazy result, and
 * ToneTouchChanged delivers each new model.
 */
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound.ToneTouch;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductToneTouchManager
    {
        event EventHandler<ToneTouchModel> ToneTouchChanged;

        LazyResultBlock<ToneTouchModel> ToneTouchModelResult { get; }

        Task<bool> SetConnectModeAsync(ConnectMode connectMode);

        Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync();

        Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config);
    }
}
