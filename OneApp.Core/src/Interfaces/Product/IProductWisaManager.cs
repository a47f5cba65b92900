/*
 * Reads and writes WiSA settings, reads WiSA status and resets WiSA pairing.
 */
using OneApp.Core.Models.Product.Wisa;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductWisaManager
    {
        Task<WisaSettings> GetWisaSettingsAsync();

        Task<bool> SetWisaSettingAsync(WisaSettings wisaSettings);

        Task<WisaStatus> GetWisaStatusAsync();

        Task<bool> ResetWisaPairingAsync();
    }
}
