/*
 * Contract for a case secure connection: a nullable status, plus an async request that takes a
 * duration in seconds and returns a bool.
 */
using System.Threading.Tasks;
using OneApp.Core.Models.Enums;

namespace OneApp.Syrotec.Interfaces
{
    public interface ISyrotecCasePairingManager
    {
        CaseSecureConnectionStatusEnum? CaseSecureConnectionStatus { get; }
        Task<bool> RequestCaseSecureConnectionAsync(int durationInSeconds);
    }
}
