/*
 * Configuration holding only the design id of a shape.
 */
namespace OneApp.Core.Models.Product.Output;

public class ShapeConfig
{
    public string DesignId { get; set; }
}
