using System.Collections.Generic;

namespace OneApp.Cloud.DTO.NetRadio;

/// <summary>
/// One page of a station search: the total hit count, how many were skipped and this page's hits.
/// </summary>
public class NetRadioSearchResultDto
{
    public int TotalCount { get; set; }

    public int SkipCount { get; set; }

    public List<NetRadioDto> Results { get; set; }
}
