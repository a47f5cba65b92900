/*
 * Turns a wrong Wi-Fi password with no other hotspot error into a setup failure that carries the
 * wrong-password message.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.ProductSetup;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public class CheckWrongPasswordTask : SetupTask<bool>
{
    public CheckWrongPasswordTask(ITinyMessengerHub tinyMessengerHub, IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // ErrorMessage and FailedWifiSetup are set before the throw, so both stay updated once the
        // exception propagates. A non-null Hotspot.Error makes this task do nothing.
        if (parameters.Hotspot.WrongPassword && parameters.Hotspot.Error is null)
        {
            ErrorMessage = SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructWrongPasswordMessage();
            parameters.Hotspot.FailedWifiSetup = WifiErrorState.None;
            throw new SetupTaskException("Wrong password for wifi. Showing error page.");
        }
    }
}
