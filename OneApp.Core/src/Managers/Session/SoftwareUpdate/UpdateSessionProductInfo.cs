namespace OneApp.Core.Managers.Session.SoftwareUpdate;

/// <summary>
/// What an update check found for a product: an update for the product, an update for its case,
/// and whether the case is stuck in its update mode.
/// </summary>
public class UpdateSessionProductInfo
{
    public UpdateSessionProductInfo(bool productHasUpdate, bool caseHasUpdate, bool caseStuckInFotaMode)
    {
        ProductHasUpdate = productHasUpdate;
        CaseHasUpdate = caseHasUpdate;
        CaseStuckInFotaMode = caseStuckInFotaMode;
    }

    public bool ProductHasUpdate { get; }

    public bool CaseHasUpdate { get; }

    public bool CaseStuckInFotaMode { get; }

    public bool HasCaseUpdateOrStuckInFotaMode => CaseHasUpdate || CaseStuckInFotaMode;

    /// <summary>
    /// Anything for the user to act on: an update for the product or its case, or a case left in
    /// its update mode.
    /// </summary>
    public bool HasUpdateOrIsInUpdateMode => ProductHasUpdate || HasCaseUpdateOrStuckInFotaMode;
}
