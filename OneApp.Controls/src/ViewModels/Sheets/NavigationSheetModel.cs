/*
 * Sheet content that maps each navigation label to the command it runs, shown under a title and a
 * description.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.Sheets;

public class NavigationSheetModel
{
    public NavigationSheetModel(string title, string description, Dictionary<string, ICommand> navigationItems)
    {
        Title = title;
        Description = description;
        NavigationItems = navigationItems;
    }

    public string Title { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Dictionary keys are unique, so two entries cannot share a label. The framework does not
    /// guarantee the order in which a Dictionary enumerates its entries.
    /// </summary>
    public Dictionary<string, ICommand> NavigationItems { get; set; }
}
