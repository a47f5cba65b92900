/*
 * Declares review prompting with three settable thresholds (account age, run count and product
 * count) and an async prompt call.
 */
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IReviewPromptManager
    {
        TimeSpan MinimumAccountAge { get; set; }
        int MinimumRunCount { get; set; }
        int MinimumProductCount { get; set; }

        Task PromptForReviewIfRelevant();
    }
}
