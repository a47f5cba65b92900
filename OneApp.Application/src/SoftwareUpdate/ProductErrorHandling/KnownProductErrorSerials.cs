/*
 * Tests a serial against a fixed list of inclusive ranges, built fresh on each call, and returns
 * true on the first match. Ranges whose bounds are equal match a single serial, and a non-numeric
 * serial matches none.
 */
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Application.SoftwareUpdate.ProductErrorHandling;

public static class KnownProductErrorSerials
{
    public static bool EX_RightEarbudHasWrongSerialSerials(string serial)
    {
        return new List<SerialRange> { new SerialRange(35952392, 35952392), new SerialRange(36284504, 36284584), new SerialRange(36287713, 36287713), new SerialRange(36290381, 36292036), new SerialRange(36310429, 36312044), new SerialRange(36390514, 36393956), new SerialRange(36403728, 36403827), new SerialRange(36405516, 36409623), new SerialRange(36410514, 36414271), new SerialRange(35366966, 35366966), new SerialRange(35648635, 35648635) }.Any((SerialRange range) => range.IsWithinRange(serial));
    }
}
