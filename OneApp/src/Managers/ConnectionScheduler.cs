using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Models;
using OneApp.Core.Interfaces;
using OneApp.Mozart.Models;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Zenith;

namespace OneApp.Managers;

/// <summary>
/// Starts connections one at a time with a fixed pause between them instead of all at once.
/// </summary>
class ConnectionScheduler : IConnectionScheduler
{
    private static readonly TimeSpan DelayBetweenConnections = TimeSpan.FromMilliseconds(400);

    public async Task ScheduleConnectionStartsAsync(IProduct firstToStart, IEnumerable<IProduct> allProducts)
    {
        // A portable first product is not started here; it only gets left out of the remaining
        // list.
        if (firstToStart is not null and not IPortableProduct)
        {
            // The connect task is not awaited; only its start is spaced out by the delay.
            _ = firstToStart.ConnectionManager.Connect();
            await Task.Delay(DelayBetweenConnections);
        }

        // A null firstToStart leaves the list as it is apart from removing any null entries and
        // duplicates.
        var remaining = allProducts.Except(new List<IProduct> { firstToStart });
        await ScheduleConnectionStartsAsync(remaining);
    }

    async Task ScheduleConnectionStartsAsync(IEnumerable<IProduct> products)
    {
        var zaldeLioProducts = products.Where(x => x.ProductType.Capabilities.TypeCapabilities.IsZaldeLioProduct);
        var legacyDratedex = products
            .OfType<DratedexProduct>().Except(zaldeLioProducts);

        // Order of starts: Mozart, then Dratedex products that are not Ralvinex lab products, then
        // Ralvinex lab, then Zenith. Distinct stops a product of more than one group from being
        // started twice. Products of none of these groups are never started.
        var zenithProducts = products.OfType<MozartProduct>()
            .Concat(legacyDratedex).Concat(zaldeLioProducts).Concat(products.OfType<ZenithProduct>()).Distinct();

        foreach (var zenithProduct in zenithProducts)
        {
            zenithProduct.ConnectionManager.Connect();
            // With 400 ms between starts, four products are all started after about 1.2 seconds.
            await Task.Delay(DelayBetweenConnections);
        }
    }
}
