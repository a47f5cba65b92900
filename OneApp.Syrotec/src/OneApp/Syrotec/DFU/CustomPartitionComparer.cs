using System.Collections.Generic;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.DFU;

/// <summary>
/// Orders partitions so Curator sorts ahead of every other partition; the rest keep their natural
/// enum order.
/// </summary>
public class CustomPartitionComparer : IComparer<ralvinexPartitiont>
{
    public int Compare(ralvinexPartitiont x, ralvinexPartitiont y)
    {
        // When exactly one side is Curator, that side sorts first; otherwise CompareTo decides the order.
        if (x == ralvinexPartitiont.Curator && y != ralvinexPartitiont.Curator)
        {
            return -1;
        }

        if (y == ralvinexPartitiont.Curator && x != ralvinexPartitiont.Curator)
        {
            return 1;
        }

        return x.CompareTo(y);
    }
}
