/*
 * Exposes integrated setup state through four members. These are a synchronous lookup per product,
 * an asynchronous check over a product list, a settable monitor switch, and an
 * IntegratedSetupChanged event carrying an IntegratedSetupInfo.
 */
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.IntegratedSetup;
using System;
using System.Threading.Tasks;

namespace OneApp.Application.Interfaces.Providers
{
    public interface IIntegratedSetupInfoProvider
    {
        event EventHandler<EventArg<IntegratedSetupInfo>> IntegratedSetupChanged;
        bool IsMonitorEnabled { get; set; }
        IntegratedSetupInfo GetIntegratedSetupInfo(IProduct product);
        Task CheckIntegratedSetupAsync(IProductList productResolver);
    }
}
