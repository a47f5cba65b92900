using OneApp.Core.Enums.JalnoRoShape;

namespace OneApp.Core.Models.Product.Shape;

/// <summary>
/// The outcome of assigning a shape design to a product, with the design as the cloud now holds it.
/// </summary>
public class ShapeConfigurationAssignmentResult
{
    public ShapeConfigurationAsignmentProductStatus Status { get; set; }

    public ShapeConfiguration? Configuration { get; set; }
}
