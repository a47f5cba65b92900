using System;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.InputSignal;
using OneApp.Utilities;


namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableProductInputSignalManager : IProductInputSignalManager
    {
        public event EventHandler<EventArg<InputSignalInfo>> OnStateChanged;

        public Task<InputSignalInfo> GetInputSignalInfoAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(default(InputSignalInfo), functionName: nameof(GetInputSignalInfoAsync));
        }
    }
}
