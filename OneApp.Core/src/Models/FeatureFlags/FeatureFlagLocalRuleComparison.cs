namespace OneApp.Core.Models.FeatureFlags
{
    /// <summary>
    /// This is the comparison types for the Feature Flag Local Rules.
    /// </summary>
    public enum FeatureFlagLocalRuleComparison
    {
        /// <summary>
        /// Numeric values follow declaration order; reordering changes any stored comparison.
        /// </summary>
        Equal,
        NotEqual,
        LessThan,
        GreaterThan
    }
}
