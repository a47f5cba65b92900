/*
 * Kinds of stand item, valued 0 to 4 in declaration order.
 */
namespace OneApp.Core.Models.Product.TVStand;

public enum StandItemType
{
    StartUp,
    Standby,
    UserDefined,
    Snapshot,
    Manual_MoveTo
}
