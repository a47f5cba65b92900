/*
 * Shared header text for list sheets: a title, a description, and top and bottom meta
 * descriptions, all fixed at construction.
 */
namespace OneApp.Controls.ViewModels.Sheets;

public abstract class ListSheetModelBase
{
    /// <summary>
    /// The class is abstract, so this constructor runs only through subclasses. Each text defaults
    /// to an empty string.
    /// </summary>
    public ListSheetModelBase(string title, string description = "", string metaDescription = "",
        string bottomMetaDescription = "")
    {
        Title = title;
        Description = description;
        MetaDescription = metaDescription;
        BottomMetaDescription = bottomMetaDescription;
    }

    public string Title { get; }

    public string Description { get; }

    public string MetaDescription { get; }

    public string BottomMetaDescription { get; }
}
