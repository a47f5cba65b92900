namespace OneApp.PageModels.Features.Products.Selector;

/// <summary>
/// Compares items by the string the expression reads from each, with the given string comparison.
/// </summary>
public class StringExpressionComparer<T> : IComparer<T>
{
    private readonly Func<T, string> _expression;
    private readonly StringComparison _comparison;

    public StringExpressionComparer(Func<T, string> expression, StringComparison comparison)
    {
        _expression = expression;
        _comparison = comparison;
    }

    public int Compare(T? x, T? y)
    {
        return string.Compare(x == null ? null : _expression(x), y == null ? null : _expression(y), _comparison);
    }
}
