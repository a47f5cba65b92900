/*
 * Stores per-service streaming credentials (Deezer and TuneIn) as repository settings and pushes
 * them onto connected products. SetCredentialsInOnlineProductsAsync and
 * SetCredentialsOnProductAsync walk the two service names from ServiceTypes and load each
 * credential through TryGetCredentialsAsync, which turns an InvalidOperationException into null so
 * that service is skipped. The bulk path first asks each product for the usernames it already
 * holds and writes only on a mismatch; the single-product path writes unconditionally. Failures
 * are logged rather than rethrown, so callers never see product or repository errors from those
 * two methods.
 */
using OneApp.Dratedex.Helpers.Security;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Cloud;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Threading;

namespace OneApp.Managers
{
    public class CredentialsManager : ICredentialsManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("CredentialsManager");

        /// <summary>
        /// Both dependencies are resolved lazily, on first use of Repository or of product
        /// security.
        /// </summary>
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IProductSecurity> _productSecurity;
        /// <summary>
        /// Serialises whole runs of SetCredentialsInOnlineProductsAsync, so two product-list
        /// refreshes cannot push credentials at the same time.
        /// </summary>
        private readonly AsyncLock _productRefreshLock = new AsyncLock();

        public CredentialsManager(Lazy<IRepository> repository, Lazy<IProductSecurity> productSecurity)
        {
            _repository = repository;
            _productSecurity = productSecurity;
        }

        public string DeezerKey => "deezer";

        public string TuneInKey => "tuneIn";

        private IRepository Repository => _repository.Value;

        /// <summary>
        /// An InvalidOperationException raised by GetCredentialsAsync, before or after it awaits,
        /// yields null.
        /// </summary>
        public Task<Credential> TryGetCredentialsAsync(string service)
        {
            // The method is not async, so this ArgumentException reaches the caller directly
            // instead of being wrapped in the returned task and swallowed as null.
            if (string.IsNullOrEmpty(service))
            {
                throw new ArgumentException("The service name must be given", nameof(service));
            }
            return TryGetAsync();

            async Task<Credential> TryGetAsync()
            {
                try
                {
                    return await GetCredentialsAsync(service);
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        public async Task SetCredentialsInOnlineProductsAsync(IProductList productList)
        {
            try
            {
                using (await _productRefreshLock.LockAsync())
                {
                    // Only reachable products whose type is flagged to receive service credentials
                    // take part; an empty selection returns before any repository read.
                    var products = productList.Products.Where(p => p.IsReachable && p.ProductType.Capabilities.BnrCapabilities.ShouldAssignServiceCredentials).ToList();
                    if (products.Count == 0)
                    {
                        return;
                    }
                    _logger.Debug(() => $"Start setting credentials for products: {string.Join(",", products.Select(p => p.FriendlyName))}");

                    foreach (var service in ServiceTypes())
                    {
                        // Services run one after another, and each one's credential is fanned out
                        // to every selected product before the next service starts.
                        var credential = await TryGetCredentialsAsync(service);
                        if (credential == null)
                        {
                            _logger.Debug(() => $"No credentials found for service: {service}");
                            continue;
                        }
                        _logger.Debug(() => $"Checking product status for {service} service with username {credential.Username}");
                        // The last argument is the parallelism value handed to the shared helper.
                        // Each product call catches and logs its own errors, so one failing
                        // product does not stop the others.
                        await TaskUtil.ExecuteInParallelAsync(products, p => SetCredentialsOnProductIfNecessaryAsync(p, credential), 4);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to set credentials in online products");
            }
        }

        public async Task SetCredentialsOnProductAsync(IProduct product)
        {
            foreach (var service in ServiceTypes())
            {
                var credential = await TryGetCredentialsAsync(service);
                if (credential == null)
                {
                    _logger.Debug(() => $"No credentials found for service: {service}");
                    continue;
                }

                // Each service's write runs on the thread pool and is awaited before the next
                // service, so writes to one product stay sequential.
                await Task.Run(async () =>
                {
                    try
                    {
                        _logger.Debug(() => $"Setting credentials for {service} on product {product.FriendlyName}");
                        var result = await _productSecurity.Value.ModifyCredentialInProductAsync(product, credential);
                        // AlreadyAssigned counts as success; any other result is logged at info
                        // level without retry.
                        if (result is ProductCredentialsAssignmentResult.Assigned or ProductCredentialsAssignmentResult.AlreadyAssigned)
                        {
                            _logger.Debug(() => $"Successfully handled credentials for {service} on product {product}: {result}");
                        }
                        else
                        {
                            _logger.Info($"Failed to set credentials for {service} on product {product}");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn($"Could not set credentials for {service} on product {product.FriendlyName} due to exception {ex}");
                    }
                });
            }
        }

        public async Task SetCredentialsOnProductIfNecessaryAsync(IProduct product, Credential credential)
        {
            try
            {
                ProductCredentialsInfo productCredentialsInfo = await _productSecurity.Value.GetCredentialsInfoAsync(product);
                var username = GetUserNameToCompare(credential, productCredentialsInfo);
                // Writes when the product's stored username differs from the credential's,
                // compared ignoring case, or when no info came back. Example: product reports
                // "User@Mail" and the credential holds "user@mail", so nothing is written.
                if (!(username?.Equals(credential.Username, StringComparison.InvariantCultureIgnoreCase) ?? false) || productCredentialsInfo == null)
                {
                    _logger.Debug(() => $"Setting credentials for {credential.Service} on product {product.FriendlyName}");
                    var result = await _productSecurity.Value.ModifyCredentialInProductAsync(product, credential);
                    if (result is ProductCredentialsAssignmentResult.Assigned or ProductCredentialsAssignmentResult.AlreadyAssigned)
                    {
                        _logger.Debug(() => $"Successfully handled credentials for {credential.Service} on product {product}: {result}");
                    }
                    else
                    {
                        _logger.Info($"Failed to set credentials for {credential.Service} on product {product}");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn($"Could not set credentials for {credential.Service} on product {product.FriendlyName} due to exception {ex}");
            }
        }

        public Task SaveCredentialsAsync(string service, CredentialDto credential)
        {
            // Throws on a missing service name, username or password; nothing is saved in that
            // case.
            if (string.IsNullOrEmpty(service) || string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password))
            {
                throw new ArgumentException("Credential service, username and password must be given.");
            }

            // The same key mapping is used by save, delete and get, so a service name must map
            // identically in all three.
            var key = GetCloudSettingsKey(service);
            return Repository.SaveSettingAsync(key, credential);
        }

        public Task DeleteCredentialsAsync(string service)
        {
            return Repository.DeleteSettingAsync(GetCloudSettingsKey(service));
        }

        public async Task<Credential> GetCredentialsAsync(string service)
        {
            if (string.IsNullOrEmpty(service))
            {
                throw new ArgumentException("The service name must be given", nameof(service));
            }
            var key = GetCloudSettingsKey(service);
            var value = await Repository.GetSettingAsync<CredentialDto>(key);
            var username = value?.Username;
            var password = value?.Password;
            // A stored entry lacking either username or password is treated as absent and yields
            // null, not an exception.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                _logger.Debug(() => $"Credentials for service {service} do not exist");
                return null;
            }

            // Built fresh on each call and marked active with a fixed login type of "standard".
            return new Credential
            {
                Active = true,
                Service = service,
                LoginType = "standard",
                Passphrase = password,
                Username = username
            };
        }

        private string GetUserNameToCompare(Credential credential, ProductCredentialsInfo productCredentialsInfo)
        {
            // Any service not equal to "deezer" is compared against the TuneIn username, so an
            // unknown service name also checks the TuneIn slot.
            if (!credential.Service.Equals(DeezerKey, StringComparison.InvariantCultureIgnoreCase))
            {
                return productCredentialsInfo?.TuneInUserName;
            }

            return productCredentialsInfo?.DeezerUserName;
        }

        private IEnumerable<string> ServiceTypes()
        {
            return new List<string> { DeezerKey, TuneInKey };
        }

        private string GetCloudSettingsKey(string service)
        {
            // Matching ignores case, so "DEEZER" also gives "DeezerCredentials"; any other name is
            // suffixed as given, e.g. "spotify" gives "spotifyCredentials".
            if (service.Equals(DeezerKey, StringComparison.OrdinalIgnoreCase))
            {
                return $"DeezerCredentials";
            }
            else if (service.Equals(TuneInKey, StringComparison.OrdinalIgnoreCase))
            {
                return $"TuneInCredentials";
            }

            return $"{service}Credentials";
        }
    }
}
