using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Interfaces;
using OneApp.PageModels.Features.ProductSetup.Generic;
using Xunit;

namespace OneApp.Tests.Application;

/// <summary>Shares the app-wide ServiceHelper with the other page tests, so they run one at a time.</summary>
[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class SetupCompleteGoogleHomeTests
{
    /// <summary>A setup conductor holding Parameters; every other member answers its default.</summary>
    public class Conductor : DispatchProxy
    {
        public static SetupParameters Parameters { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            "get_Parameters" => Parameters,
            _ => targetMethod.ReturnType == typeof(Task) ? Task.CompletedTask
                : targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null
        };
    }

    [Fact]
    public async Task ASetupOfOneProductEndsOnTheFrontImageOfThatProduct()
    {
        Conductor.Parameters = new SetupParameters(SetupStartType.Manual);
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IProductSetupConductor, Conductor>())
            .AddSingleton(DispatchProxy.Create<IDialogService, Conductor>())
            .AddSingleton(DispatchProxy.Create<INavigationService, Conductor>())
            .AddSingleton(DispatchProxy.Create<IAppLoader, Conductor>())
            .BuildServiceProvider());
        var page = new SetupCompleteGoogleHomeViewModel(DispatchProxy.Create<ISheetManager, Conductor>(), DispatchProxy.Create<IDialogService, Conductor>());

        await page.SetParametersAsync(new Dictionary<string, string>());

        Assert.Equal(ProductImageType.Front, page.ProductImageType);
    }
}
