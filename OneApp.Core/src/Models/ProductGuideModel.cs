/*
 * Read-only product guide row pairing an action with its description and a cell type.
 */
namespace OneApp.Core.Models
{
    using OneApp.Core.Models.ProductGuide;

    public class ProductGuideModel
    {
        /// <summary>
        /// Defaults to Normal, but any cell type may be passed, Seperator included.
        /// </summary>
        public ProductGuideModel(string action, string description, ProductGuideCellTypeEnum cellType = ProductGuideCellTypeEnum.Normal)
        {
            Action = action;
            Description = description;
            CellType = cellType;
        }

        /// <summary>
        /// Constructor for the seperator cell.
        /// </summary>
        public ProductGuideModel()
        {
            // Empty strings rather than null, so a separator row reads like any other.
            Action = string.Empty;
            Description = string.Empty;
            CellType = ProductGuideCellTypeEnum.Seperator;
        }

        public ProductGuideCellTypeEnum CellType { get; }

        public string Action { get; }

        public string Description { get; }
    }
}
