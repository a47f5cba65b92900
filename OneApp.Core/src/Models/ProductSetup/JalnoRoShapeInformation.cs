/*
 * Holds a design token, a shape configuration and whether the shape was already configured.
 */
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Core.Models.ProductSetup
{
    public class JalnoRoShapeInformation
    {
        public string DesignToken { get; set; }
        public ShapeConfiguration ShapeConfiguration { get; set; }
        public bool ShapeAlreadyConfigured { get; set; }
    }
}
