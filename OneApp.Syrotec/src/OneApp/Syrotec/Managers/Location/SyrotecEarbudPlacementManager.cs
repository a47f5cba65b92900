/*
 * Reports where the earbuds sit through the Syrotec product's placement API. It answers whether
 * both buds are in the case and, while loaded, logs each placement change the API raises. The API
 * is looked up afresh on every access, and each method returns early when it is missing.
 */
using OneApp.Syrotec.Models.Placement;
using OneApp.Core.Models.Product.Earbuds;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Location;

public class SyrotecEarbudPlacementManager : PortableAudioProductManagerBase, ISyrotecEarbudPlacementManager
{
    #region Properties

    private static ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecEarbudPlacementManager));
    private SyrotecPortableAudioProduct Product => PortableProduct as SyrotecPortableAudioProduct;
    private Api.PlacementApi Api => Product?.PlacementApi;

    #endregion

    #region Methods

    public async Task<bool> GetAreEarbudsInCaseStateAsync()
    {
        var result = await GetEarbudPlacementAsync();
        // Needs both buds reported InCase. A missing API yields a null result and so false, as
        // does either bud being outside the case.
        return result != null && result.Local == EarbudPlacement.InCase && result.Remote == EarbudPlacement.InCase;
    }

    #region Implementation - PortableAudioProductManagerBase Members

    protected override void OnLoad()
    {
        if (Api == null)
            return;
        
        Api.EarbudPlacementChanged += OnEarbudPlacementChanged;
    }

    protected override void CleanUp()
    {
        if (Api == null)
            return;
        
        Api.EarbudPlacementChanged -= OnEarbudPlacementChanged;
    }

    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }

    #endregion Implementation - PortableAudioProductManagerBase Members

    private async Task<SyrotecEarbudPlacementInfo> GetEarbudPlacementAsync()
    {
        if (Api == null)
        {
            return null;
        }

        return await Api.GetBudsPositionAsync();
    }

    #endregion

    #region Events

    private void OnEarbudPlacementChanged(object sender, SyrotecEarbudPlacementInfo args)
    {
        // Placement changes are only logged here and are not passed on to listeners.
        _logger.Info($"Earbud placement: localSide={args.LocalSide}, local={args.Local}, remote={args.Remote}");
    }

    #endregion
}
