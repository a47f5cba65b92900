using OneApp.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

/// <summary>
/// Schedules, in a decreasing fashion, the amount of time to wait after the next product has started.
/// </summary>
public interface IConnectionScheduler
{
    /// <summary>
    /// firstToStart is passed apart from products; whether it also appears in that collection is up
    /// to the caller.
    /// </summary>
    Task ScheduleConnectionStartsAsync(IProduct firstToStart, IEnumerable<IProduct> products);
}
