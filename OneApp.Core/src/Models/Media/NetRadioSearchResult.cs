/*
 * One page of net radio results, with total and skipped counts.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Media;

public class NetRadioSearchResult
{
    public int TotalCount { get; set; }
    public int SkipCount { get; set; }
    public List<NetRadioInfo> Results { get; set; }
}
