/*
 * Titled list of options, each pairing display text with a value of type TData.
 */
using System.Collections.Generic;

namespace OneApp.Controls.ViewModels.Sheets;

public class ListOfOptionsSheetModel<TData>
{
    public ListOfOptionsSheetModel(string title, List<SheetOption<TData>> options)
    {
        Title = title;
        Options = options;
    }

    public string Title { get; }
    public List<SheetOption<TData>> Options { get; }
}
