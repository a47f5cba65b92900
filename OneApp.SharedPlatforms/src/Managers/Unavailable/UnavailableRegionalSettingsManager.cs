/*
 * Implements IProductRegionalSettingManager with no working behaviour. Each method returns the
 * task from DebugTask.ShouldNotBeCalledAsync, passing a neutral value of its return type and its
 * own name via nameof. None of the country, region or date-time arguments is read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableRegionalSettingsManager : IProductRegionalSettingManager
    {
        public Task<ProductRegionSettings> GetSettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new ProductRegionSettings(string.Empty, string.Empty), functionName: nameof(GetSettingsAsync));
        }

        public Task<ICollection<string>> SetCountryAsync(string country)
        {
            // The cast makes the value's static type ICollection<string>, so a generic call infers
            // that type and yields Task<ICollection<string>>. Task<T> is not covariant, so a
            // Task<List<string>> could not be returned as this method's result.
            return DebugTask.ShouldNotBeCalledAsync(new List<string>() as ICollection<string>, functionName: nameof(SetCountryAsync));
        }

        public Task<bool> SetDateTimeAsync(DateTime dateTime)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetDateTimeAsync));
        }

        public Task<bool> SetRegionAsync(string region)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetRegionAsync));
        }
    }
}
