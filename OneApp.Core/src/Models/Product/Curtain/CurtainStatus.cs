/*
 * Holds a curtain's reported state: whether it is moving and its position.
 */
namespace OneApp.Core.Models.Product.Curtain;

public class CurtainStatus
{
    public bool Moving { get; set; }

    public CurtainPosition Position { get; set; }
}
