/*
 * Fetches reloved information for a device serial and turns a condition value into a string.
 */
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Reloved;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IRelovedManager
{
    Task<RelovedResult> GetRelovedDeviceInformationAsync(string deviceSerial);
    string ToConditionString(RelovedConditionEnum condition);
}
