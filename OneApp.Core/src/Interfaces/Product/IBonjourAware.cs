/*
 * Lets an object be told whether it is reachable over Bonjour.
 */
namespace OneApp.Core.Interfaces.Product;

public interface IBonjourAware
{
    void SetBonjourReachability(bool isReachable);
}
