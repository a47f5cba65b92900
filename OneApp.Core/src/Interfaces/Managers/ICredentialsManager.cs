/*
 * Declares credential handling keyed by a service string, with DeezerKey and TuneInKey as
 * read-only strings. Stored credentials can be pushed to all online products in an IProductList or
 * to one IProduct.
 */
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface ICredentialsManager
    {
        string DeezerKey { get; }
        string TuneInKey { get; }

        Task<Credential> TryGetCredentialsAsync(string service);
        /// <summary>
        /// Has the same signature as TryGetCredentialsAsync, so only the implementation shows how
        /// each handles a missing service.
        /// </summary>
        Task<Credential> GetCredentialsAsync(string service);
        /// <summary>
        /// Saves a CredentialDto, while the getters return Credential, so the stored and read forms
        /// are different types.
        /// </summary>
        Task SaveCredentialsAsync(string service, CredentialDto credential);
        Task DeleteCredentialsAsync(string service);
        Task SetCredentialsInOnlineProductsAsync(IProductList productList);
        Task SetCredentialsOnProductAsync(IProduct product);
    }
}
