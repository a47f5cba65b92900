/*
 * Guide cell types 0 to 7; Seperator (2) and Separator (6) are distinct values.
 */
namespace OneApp.Core.Models.ProductGuide;

public enum ProductGuideCellTypeEnum
{
    Normal,
    Header,
    Seperator,
    Table,
    Default,
    Large,
    Separator,
    Title
}
