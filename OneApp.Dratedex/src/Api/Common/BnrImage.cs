/*
 * Image list whose ToString wraps each entry in parentheses, or prints (none) when empty.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common;

public class BnrImage : List<ImageInfo>
{
    public override string ToString() => $"Images: {(Count == 0 ? "(none)" : string.Join(",", this.Select(i => $"({i})" )))}";
}
