/*
 * Declares an async bool query of the product's Google enabled status.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

public interface IGoogleManager
{
    Task<bool> GetGoogleEnabledStatusAsync();
}
