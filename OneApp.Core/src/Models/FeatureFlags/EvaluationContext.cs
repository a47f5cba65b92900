/*
 * Decides whether a feature flag is on for the current app and product. A flag must first have a
 * true Result; then, when both product type and version are set, every local rule must hold.
 * Inject fills in the app version and platform, and must run before evaluation, since rules on
 * those values fail while they are null.
 */
using System.Linq;
using OneApp.Core.Interfaces.Providers;

namespace OneApp.Core.Models.FeatureFlags
{
	public class EvaluationContext
	{
		public EvaluationContext(string productType, string productVersion)
		{
			ProductType = productType;
			ProductVersion = productVersion;
		}

		/// <summary>
		/// With both product values null, EvaluateFeatureFlag returns the flag's Result without
		/// checking any local rule.
		/// </summary>
		public static EvaluationContext WithoutProductContext => new EvaluationContext(null, null);

		public string ProductVersion { get; set; }
		public string ProductType { get; set; }

		string AppVersion { get; set; }
		string AppPlatform { get; set; }

		public void Inject(IDeviceInfoProvider deviceInfoProvider)
        {
			// Only set if not already set
            if (string.IsNullOrWhiteSpace(AppVersion))
			{
				AppVersion = deviceInfoProvider.VersionNumber;
			}

			if (string.IsNullOrWhiteSpace(AppPlatform))
			{
				AppPlatform = deviceInfoProvider.OS;
			}
		}

		public bool EvaluateFeatureFlag(FeatureFlag featureFlag)
        {
			if (featureFlag.Result)
			{
				// A null product value skips the local rules entirely; an empty rule list also
				// passes, because All is true for no items.
				return ProductType is null || ProductVersion is null || featureFlag.LocalRules.All(IsLocalRuleSatisfied);
			}

			return false;
        }

		public bool IsLocalRuleSatisfied(FeatureFlagLocalRule localRule)
		{
			// An unknown rule type maps to null, and the rule then fails.
			string property = localRule.Type switch
			{
				FeatureFlagLocalRuleType.AppVersion => AppVersion,
				FeatureFlagLocalRuleType.AppPlatform => AppPlatform,
				FeatureFlagLocalRuleType.ProductVersion => ProductVersion,
				FeatureFlagLocalRuleType.ProductType => ProductType,
				_ => null
			};

			// Compare (This is a bit simpler than a giant switch case for each LocalRuleType, as the Comparison also indicates the
			// the type of comparison e.g Equal, NotEqual, LessThan, GreaterThan)
			return property is not null && localRule.Comparison switch
			{
				FeatureFlagLocalRuleComparison.Equal => string.Equals(property, localRule.Value, System.StringComparison.InvariantCultureIgnoreCase),
				FeatureFlagLocalRuleComparison.NotEqual => !string.Equals(property, localRule.Value, System.StringComparison.InvariantCultureIgnoreCase),
				FeatureFlagLocalRuleComparison.LessThan => CompareValues(property, localRule.Value) < 0,
				FeatureFlagLocalRuleComparison.GreaterThan => CompareValues(property, localRule.Value) > 0,
				_ => false
			};
		}

		private static int CompareValues(string left, string right)
		{
			// Both values must parse as versions. For example, "1.10" against "1.9" compares as
			// greater, while as text it would sort lower. A single number such as "2" does not
			// parse, so text comparison is used.
			if (System.Version.TryParse(left, out var leftVersion) && System.Version.TryParse(right, out var rightVersion))
			{
				return leftVersion.CompareTo(rightVersion);
			}

			return string.Compare(left, right, System.StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
