/*
 * Immutable pair of a display title and the TData value it stands for.
 */
namespace OneApp.Controls.ViewModels.Sheets;

public class SheetOption<TData>
{
    public SheetOption(string title, TData data)
    {
        Title = title;
        Data = data;
    }

    public string Title { get; }
    public TData Data { get; }
}
