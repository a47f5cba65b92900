/*
 * Reads the account consent for remote diagnostics and updates it, with the update taking an
 * enabled flag and a number of hours.
 */
using OneApp.Core.Models.Support;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IAllowRemoteDiagnosticsManager
{
    Task<bool> UpdateAllowRemoteDiagnosticsAsync(bool isEnabled, int hours);
    Task<AccountConsent> GetIsAllowedRemoteDiagnosticsAsync();
}
