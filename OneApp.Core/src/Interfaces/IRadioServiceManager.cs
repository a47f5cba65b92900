/*
 * Reads and saves the chosen radio service, and changes it either for one product or in general.
 */
using OneApp.Core.Models.Playback;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IRadioServiceManager
{
    Task<string> GetRadioServiceAsync();
    Task<bool> SaveRadioServiceAsync(string radioService);
    Task<bool> ChangeRadioServiceForProductAsync(IProduct product, string radioService);
    Task<bool> ChangeRadioServiceAsync(string radioService);

    /// <summary>
    /// These overloads of the two change methods take a SourceType instead of a service name
    /// string.
    /// </summary>
    Task<bool> ChangeRadioServiceForProductAsync(IProduct product, SourceType radioService);
    Task<bool> ChangeRadioServiceAsync(SourceType radioService);
}
