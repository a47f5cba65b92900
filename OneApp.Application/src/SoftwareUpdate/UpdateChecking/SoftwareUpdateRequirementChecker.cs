/*
 * Bundles the update requirement checks behind one object. It reports network availability from
 * the injected network service and exposes a portable checker and a Wi-Fi checker. Both checkers
 * are created once in the constructor and kept for the object's lifetime.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Services.Features.Battery;
using OneApp.SharedPortableAudio.Services.Features.Product;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.SoftwareUpdate.UpdateChecking;

public class SoftwareUpdateRequirementChecker
{
    private readonly INetworkService _networkService;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoftwareUpdateRequirementChecker");

    public SoftwareUpdateRequirementChecker(INetworkService networkService)
    {
        _networkService = networkService;

        PortableChecker = new PortableSoftwareRequirementChecker();
        WifiChecker = new WifiSoftwareRequirementChecker();
    }

    /// <summary>
    /// Read from the network service on every access; the value is not cached.
    /// </summary>
    public bool IsNetworkAvailable => _networkService.IsNetworkAvailable;

    public PortableSoftwareRequirementChecker PortableChecker { get; }
    public WifiSoftwareRequirementChecker WifiChecker { get; }
}
