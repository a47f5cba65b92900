using System.Reflection;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.ProductSetup;
using Xunit;

namespace OneApp.Tests.Application;

public class AbortSetupNavigationTests
{
    /// <summary>Records the navigation calls; every other member answers its default.</summary>
    public class Recorder : DispatchProxy
    {
        public static List<string> Calls { get; } = [];

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            Calls.Add(method!.Name);
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }

    [Fact]
    public void LeavingASetupStartedFromTheProductSelectorReturnsToTheSelector()
    {
        var task = new AbortSetupNavigationTask(DispatchProxy.Create<INavigationService, Recorder>(), DispatchProxy.Create<IAppLoader, Recorder>(),
            DispatchProxy.Create<IConnectOnLaunchManager, Recorder>(), DispatchProxy.Create<IProductList, Recorder>());

        task.Execute(new SetupParameters(SetupStartType.Selector), new SetupExecutionContext(ProductSetupPhaseTypes.AbortPhase));

        Assert.Contains(nameof(INavigationService.NavigateBackToProductSetupSelector), Recorder.Calls);
    }
}
