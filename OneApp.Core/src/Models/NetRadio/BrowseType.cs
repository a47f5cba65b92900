/*
 * Browse categories numbered 0 to 3 in declaration order.
 */
namespace OneApp.Core.Models.NetRadio 
{
    public enum BrowseType
    {
        Location,
        Genre,
        Language,
        Categories
    }
}
