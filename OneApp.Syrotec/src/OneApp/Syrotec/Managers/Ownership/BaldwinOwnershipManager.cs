using System.Security.Cryptography;
using OneApp.Syrotec.Api.Owner;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Ownership;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Cloud;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using ILogger = OneApp.Logging.ILogger;

namespace OneApp.Syrotec.Managers.Ownership;

/// <summary>
/// Stores device ownership keys in one cloud setting keyed by OwnershipKey, mapping each product
/// serial to its key as a decimal string.
/// </summary>
public class BaldwinOwnershipManager(ProductInfo productInfo, Lazy<IRepository> repository) : PortableAudioProductManagerBase, IBaldwinProductOwnershipManager
{
    private readonly Lazy<IRepository> _repository = repository;
    private ProductInfo _productInfo = productInfo;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("BaldwinOwnershipManager");
    #region Properties

    /// <summary>
    /// Cloud ownership key. Should only be set internally, once.
    /// </summary>
    public uint? CloudOwnershipKey { get; internal set; }

    /// <summary>
    /// Every ownership flag reads false and ignores writes while no Syrotec product or ownership
    /// API is attached.
    /// </summary>
    public bool IsMissingProofOfOwnership
    {
        get => Api?.IsMissingProofOfOwnership ?? false;
        set
        {
            if (Api != null)
            {
                Api.IsMissingProofOfOwnership = value;
            }
        }
    }

    public bool IsCheckingForOwnership
    {
        get => Api?.IsCheckingForOwnership ?? false;
        set
        {
            if (Api != null)
            {
                Api.IsCheckingForOwnership = value;
            }
        }
    }

    public bool AreCheckingAllowed
    {
        get => Api?.IsCheckingAllowed ?? false;
        set
        {
            if (Api != null)
            {
                Api.IsCheckingAllowed = value;
            }
        }
    }

    public event EventHandler UnauthorizedEvent;

    public string OwnershipKey => "BaldwinOwnershipKey";
    public string ProductSerialKey => _productInfo.Serial;

    private SyrotecPortableAudioProduct Product => PortableProduct as SyrotecPortableAudioProduct;
    private OwnershipOfProductApi Api => Product?.OwnershipOfProductApi;

    #endregion


    public async Task<uint?> GetAuthKeyAsync()
    {
        return Api == null ? null : await Api.GetAuthKeyAsync();
    }

    /// <summary>
    /// Check in cloud if key is same as device.
    /// </summary>
    /// <returns></returns>
    public async Task<bool> CheckIfUserHasOwnershipForProductAsync()
    {
        if (Api != null)
        {
            // A missing cloud record, key list or serial all come back as null, which is then
            // reported as not owned.
            var newKey = await DoesOwnershipKeyExistInCloudAsync();
            if (newKey != null)
            {
                var key = (uint)newKey;
                // The cloud key is remembered before the device comparison, so it is set even when
                // the device key does not match.
                CloudOwnershipKey = key;
                return await Api.DoesProductHaveOwnershipKeyMatchingWithAccountAsync(key: key);
            }

            return false;
        }

        // With no product API there is nothing to compare, so ownership is assumed rather than
        // denied.
        return true;
    }
    
    /// <summary>
    /// Set the ownership Key directly on product.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public async Task<bool> SetAuthKeyAsync(uint key)
    {
        return Api != null && await Api.SetKeyAsync(key);
    }

    /// <summary>
    /// After failed to read key from Cloud, we just set the new key and know if we read the key we should ask user to authenticate. 
    /// </summary>
    /// <returns>The key we set</returns>
    public async Task<uint> SetKeyToZeroInCharasticAsync()
    {
        // Zero is written to the device and the product is flagged as missing proof of ownership,
        // so a later read of zero means the user must authenticate.
        uint newKey = 0;
        if (Api != null)
        {
            await Api.SetKeyAsync(newKey);
            Api.IsMissingProofOfOwnership = true;
        }

        return newKey;
    }

    /// <summary>
    /// Generate new key for authenticated product. Generates number between 100000 to 999999 (3 byte / FF FF FF)
    /// </summary>
    /// <returns></returns>
    public uint? GenerateNewKeyForAuthenticatedOwnership()
    {
        //Need to be between 100000-999999
        return (uint)RandomNumberGenerator.GetInt32(100000, 999999);
    }

    /// <summary>
    /// Reads the whole record and writes it back with this serial's entry added or replaced,
    /// keeping keys of other products.
    /// </summary>
    public async Task<bool> UpdateOwnershipKeyToCloudAsync(uint keyToUpdate)
    {
        var record = await _repository.Value.GetSettingAsync<OwnershipKeysInfo>(OwnershipKey);
        if (record == null )
        {
            record = new OwnershipKeysInfo();
            // A fresh record gets an empty map so the first key can be stored; a stored record
            // with a null map is saved unchanged.
            record.Keys = new Dictionary<string, string>();
        }
        //Update or add key.
        if (record.Keys != null)
        {
            record.Keys[ProductSerialKey] = keyToUpdate.ToString();
        }
        return await _repository.Value.SaveSettingAsync(OwnershipKey, record);
    }

    /// <summary>
    /// Check to see if the ownership key exist in cloud
    /// </summary>
    /// <returns>Cloud key if exist. Returns null if it dose not exist</returns>
    public async Task<uint?> DoesOwnershipKeyExistInCloudAsync()
    {
        var record = await _repository.Value.GetSettingAsync<OwnershipKeysInfo>(OwnershipKey);
        if (record?.Keys != null && Api != null && ProductSerialKey != null)
        {
            var hasKey = false;
            string key = string.Empty;
            // TryGetValue sets key to null when the serial is absent, which is what the null check
            // below relies on.
            record.Keys.TryGetValue(ProductSerialKey, out key);

            uint? result = null;
            if (key != null)
            {
                hasKey = true;
                // Convert.ToUInt32 throws on text that is not a number or is out of range, so a
                // corrupt cloud entry fails the call.
                result = Convert.ToUInt32(key);
            }

            var yesOrNot = hasKey ? "IS" : "IS NOT";
            _logger.Info($"Baldwin Product: {PortableProduct?.FriendlyName}, Ownership Key {yesOrNot} matching cloud.");
            return result;
        }
        return null;
    }

    /// <summary>
    /// Method to write key to product first. And then we update product info to cloud.
    /// </summary>
    /// <param name="newKey"></param>
    /// <param name="productInfo"></param>
    /// <returns></returns>
    public async Task<ProductInfo> UpdateKeyOnProductAndLocallyAsync(uint newKey, ProductInfo productInfo)
    {
        if (Api != null)
        {
            productInfo = await Api.UpdateKeyOnProductAndLocallyAsync(newKey, productInfo);
        }
        return productInfo;
    }

    /// <summary>
    /// Nothing to prepare; ownership state is read on demand.
    /// </summary>
    protected override async Task InitAsync()
    {
        await Task.FromResult(true);
    }

    protected override void OnLoad()
    {
        if (Product?.OwnershipOfProductApi != null)
        {
            // Product API unauthorized notices are re-raised as UnauthorizedEvent, so OnLoad and
            // CleanUp must pair up.
            Product.OwnershipOfProductApi.Unauthorized += OnUnauthorizedExecute;
        }
    }

    protected override void CleanUp()
    {
        if (Product?.OwnershipOfProductApi != null)
        {
            Product.OwnershipOfProductApi.Unauthorized -= OnUnauthorizedExecute;
        }
    }

    private void OnUnauthorizedExecute(object sender, EventArgs e)
    {
        UnauthorizedEvent?.Invoke(sender, EventArgs.Empty);
    }

    private async void UpdateCloudKeyAsync(uint newKey)
    {
        if (Api != null)
        {
            //If failed to set new key, we dont save it to cloud.
            //Unless we tried to open it with old key, and called ApplyNewKeyIfFails
            var wasSetCorrect = await Api.SetKeyAsync(newKey);

            if (wasSetCorrect)
            {
                // The local key and cloud are changed only after the device accepted the key, so
                // the cloud never holds a key the device refused.
                _productInfo.Key = newKey;
                //We need to first write ownershipkey to product, then update it to cloud
                //When connected again, we then check cloud key vs local, to see if ownership is correct.
                if (await UpdateOwnershipKeyToCloudAsync(newKey))
                {
                    _logger.Info($"Baldwin Product: {_productInfo.ProductType}, updated to CLOUD with new ownership key.");
                }
            }
        }
    }
}
