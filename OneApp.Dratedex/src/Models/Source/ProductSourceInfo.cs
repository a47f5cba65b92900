/*
 * Snapshot of which product is the playback source for a given product and which other products
 * listen, taken at construction. The derived flags compare Product with Source, and the helpers
 * compare two snapshots by source and by listeners.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Dratedex.Models.Source;

public class ProductSourceInfo
{
    private static readonly List<IProduct> _sEmptyList = [];

    public ProductSourceInfo(IProduct? product, IProduct? source, List<IProduct>? listeners, IProduct? listenerError = null)
    {
        // Local time, shown in ToString as HH:mm:ss.
        TimeStamp = DateTime.Now;
        Product = product;
        Source = source;
        // Removes the product itself from the listeners. When product is null the filter yields
        // false for every entry, so Listeners ends up empty; a null list maps to the shared empty
        // list.
        Listeners = listeners != null ? new List<IProduct>(listeners.Where(l => !product?.Equals(l) ?? false).ToList()) : _sEmptyList;
        ListenerErrorOn = listenerError;
    }

    public DateTime TimeStamp { get; }

    public IProduct? Product { get; }

    public IProduct? Source { get; }

    public bool HasActiveSource => Source != null;

    /// <summary>
    /// False when Product is null, even if Source is set.
    /// </summary>
    public bool HasOwnSource => Product?.Equals(Source) ?? false;

    public bool HasSourceFromOtherProduct => HasActiveSource && !HasOwnSource;

    public List<IProduct> Listeners { get; }

    public IProduct? ListenerErrorOn { get; }

    public bool HasListenerError => ListenerErrorOn != null;

    public bool HasNoActiveSource => !HasActiveSource;

    /// <summary>
    /// Listeners are compared item by item, in order.
    /// </summary>
    public bool Equals(ProductSourceInfo? other)
    {
        // A product mismatch is only caught when other and its Product are non-null; a null
        // other.Product skips this check.
        if (other?.Product?.Equals(Product) == false)
        {
            return false;
        }

        // The static object.Equals lets both sources be null and still match.
        if (!Equals(other?.Source, Source))
        {
            return false;
        }

        return other != null && HasSameListeners(other);
    }

    public override string ToString()
    {
        return $"source={Source} (local={Product?.Equals(Source)}), listeners={string.Join(",", Listeners ?? new List<IProduct>())}, timestamp={TimeStamp:HH:mm:ss}";
    }

    public bool HasSameSource(ProductSourceInfo value)
    {
        if (Source == null)
        {
            // Two null sources count as the same source.
            return value.Source == null;
        }

        return Source.Equals(value.Source);
    }

    public bool HasSameListeners(ProductSourceInfo value)
    {
        return Listeners?.SequenceEqual(value.Listeners) ?? false;
    }

    /// <summary>
    /// Returns listeners here that are absent from value, without duplicates: [A, B, B] against [B]
    /// gives [A]. A null list on either side gives an empty result.
    /// </summary>
    public IEnumerable<IProduct?> ListenerDifference(ProductSourceInfo value)
    {
        if (value?.Listeners is null || Listeners is null)
        {
            return new List<IProduct?>();
        }
        
        return Listeners.Except(value.Listeners);
    }
}
