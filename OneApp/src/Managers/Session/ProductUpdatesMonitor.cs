namespace OneApp.Managers.Session;

/// <summary>
/// Holds the latest update check of each product, one per JabberId, shared by the update checkers.
/// </summary>
public class ProductUpdatesMonitor
{
    public List<ProductUpdateCheck> UpdateChecks { get; } = new List<ProductUpdateCheck>();

    public ProductUpdateCheck GetProductUpdateCheckIfAny(string jabberId)
    {
        return UpdateChecks.FirstOrDefault(check => check.JabberId == jabberId);
    }

    public bool RemoveExistingCheckIfAny(string jabberId)
    {
        return UpdateChecks.RemoveAll(check => check.JabberId == jabberId) > 0;
    }

    public void AddOrReplaceProductUpdateCheck(ProductUpdateCheck productUpdateCheck)
    {
        RemoveExistingCheckIfAny(productUpdateCheck.JabberId);
        UpdateChecks.Add(productUpdateCheck);
    }

    public IEnumerable<ProductUpdateCheck> GetAllProductChecksWithAvailableUpdates()
    {
        return UpdateChecks.Where(check => check.HasUpdate).ToList();
    }
}
