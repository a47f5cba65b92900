/*
 * Reads the device's media list as strings, and sets a media item from a list of products,
 * reporting success as a boolean.
 */
using OneApp.Core.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Managers;

public interface IDeviceMediaManager
{
    Task<List<string>> GetDeviceMediaListAsync();

    Task<bool> SetDeviceMediaItemAsync(List<IProduct> products);
}
