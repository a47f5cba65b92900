/*
 * Contract that discovers and connects a case, exposing the resulting IProductCase, the latest
 * ConnectionResultsEnum, a settable result callback and a debugging-info string.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Ble;

namespace OneApp.Syrotec.Managers.Case
{
    public interface ISyrotecProductCaseManager : IDisposable
    {
        IProductCase ProductCase { get; }
        ConnectionResultsEnum LatestConnectionResult {get; }
        Action<ConnectionResultsEnum> ConnectionFinishedCallback { get; set; }
        bool IsCaseDiscovered();
        Task ConnectToDiscoveredCaseIfAnyAsync();
        string GetCaseDebuggingInformation();
    }
}
