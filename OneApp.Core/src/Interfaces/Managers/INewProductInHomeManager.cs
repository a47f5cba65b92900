/*
 * Declares a settable IsActive switch and an async request to search for new products.
 */
using OneApp.Core.Interfaces.Networking.Bonjour;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface INewProductInHomeManager
    {
        bool IsActive { get; set; }
        Task SearchForNewProductsSoonAsync();
    }
}
