/*
 * Asks the product's device info API for a secure case connection and keeps the returned status.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Connection;

class SyrotecCasePairingManager : PortableAudioProductManagerBase, ISyrotecCasePairingManager
{
    public CaseSecureConnectionStatusEnum? CaseSecureConnectionStatus { get; private set; }

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;
    private DeviceInfoApi? Api => Product?.DeviceInfoApi;

    public async Task<bool> RequestCaseSecureConnectionAsync(int durationInSeconds)
    {
        // Without a SyrotecPortableAudioProduct or its API the status becomes Unknown instead of
        // throwing. The status is stored either way, and only Authenticated counts as success.
        var status = CaseSecureConnectionStatus = await (Api?.GetCaseSecureConnectionAsync(durationInSeconds) ?? Task.FromResult(CaseSecureConnectionStatusEnum.Unknown));
        return status == CaseSecureConnectionStatusEnum.Authenticated;
    }

    protected override Task InitAsync()
        => Task.CompletedTask;
}
