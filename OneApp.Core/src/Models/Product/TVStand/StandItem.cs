/*
 * Mutable stand entry with a numeric id, a digit, a friendly name and an item type.
 */
namespace OneApp.Core.Models.Product.TVStand;

public class StandItem
{
    public int Id { get; set; }
    public int Digit { get; set; }
    public string? FriendlyName { get; set; }
    public StandItemType ItemType { get; set; }
}
