/*
 * Pairs a value with a localized display label, and holds two fixed, shared lists of such pairs
 * for the account-takeover summary. One list holds string action keys and the other holds
 * completion-type enum values. Both lists are built once by static initializers and handed out as
 * the same mutable List instances to every caller.
 */
using System.Collections.Generic;
using OneApp.Core.Models.Impersonation;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support;

/// <summary>
/// Generic, so the same label pairing serves both the string keys and the enum values below.
/// </summary>
public class FinalizationItem<T>
{
    public FinalizationItem(T item, string displayName)
    {
        Item = item;
        DisplayName = displayName;
    }

    public T Item { get; }
    public string DisplayName { get; }
}

public class FinalizationItems
{
    /// <summary>
    /// Each entry pairs a fixed, non-localized key with its localized label; list order is the
    /// order shown here.
    /// </summary>
    public static IList<FinalizationItem<string>> AllActions { get; }
        = new List<FinalizationItem<string>>
        {
            new FinalizationItem<string>("Installation", FeatureResources.AccountTakeoverSummaryTypeSelectionProductInstallation ),
            new FinalizationItem<string>("Repaired", FeatureResources.AccountTakeoverSummaryTypeSelectionProductRepaired),
            new FinalizationItem<string>("Configured", FeatureResources.AccountTakeoverSummaryTypeSelectionProductConfigured),
            new FinalizationItem<string>("SoftwareUpdate", FeatureResources.AccountTakeoverSummaryTypeSelectionSoftwareUpdate),
            new FinalizationItem<string>("Other", FeatureResources.AccountTakeoverSummaryTypeSelectionOther)
        };

    /// <summary>
    /// Uses target-typed new, so each entry is a FinalizationItem of the completion-type enum.
    /// </summary>
    public static IList<FinalizationItem<CustomerServiceEventCompletionType>> AllCompletionTypes { get; }
        = new List<FinalizationItem<CustomerServiceEventCompletionType>>
        {
            new(CustomerServiceEventCompletionType.Installation, FeatureResources.AccountTakeoverSummaryCompletionTypeInstallation),
            new(CustomerServiceEventCompletionType.Repair, FeatureResources.AccountTakeoverSummaryCompletionTypeRepair),
            new(CustomerServiceEventCompletionType.Troubleshooting, FeatureResources.AccountTakeoverSummaryCompletionTypeTroubleshooting),
            new(CustomerServiceEventCompletionType.Followup, FeatureResources.AccountTakeoverSummaryCompletionTypeFollowup)
        };
}
