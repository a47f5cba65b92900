using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.IntegratedSetup;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableProductIntegratedSetupManager : IProductIntegratedSetupManager
    {
        #pragma warning disable CS0067
        public event EventHandler IntegratedSetupChanged;
        #pragma warning restore CS0067

        /// <summary>
        /// These flags answer false without going through DebugTask, so they can be read for any
        /// product without causing a report.
        /// </summary>
        public bool IsPartOfIntegratedSetup => false;
        public bool IsIntegratedSetupMaster => false;
        public bool IsIntegratedSetupSlave => false;

        public bool CanBeShownOnHomePage => false;

        public IProduct GetIntegratedWithProduct()
        {
            // IProduct is an interface, so the default handed back is null.
            return DebugTask.ShouldNotBeCalledValue(default(IProduct), functionName: nameof(GetIntegratedWithProduct));
        }

        public bool SetIntegratedSetupInfo(IntegratedSetupInfo integratedSetupInfo)
        {
            return DebugTask.ShouldNotBeCalledValue(false, functionName: nameof(SetIntegratedSetupInfo));
        }
    }
}
