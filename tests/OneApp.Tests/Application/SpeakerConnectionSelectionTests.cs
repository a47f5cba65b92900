using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Core.Models.Product.Wisa;
using OneApp.PageModels.Features.ProductSetup.SpeakerConnection;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Application;

/// <summary>Shares the app-wide ServiceHelper with the other page tests, so they run one at a time.</summary>
[Collection(AppJoin.Globals)]
public class SpeakerConnectionSelectionTests
{
    /// <summary>
    /// A speaker with wireless on, whose wireless write answers WriteResult, a setup conductor and a
    /// notification manager that record their calls, and default answers for everything else.
    /// </summary>
    public class Speaker : DispatchProxy
    {
        public static List<string> Calls { get; } = [];
        public static SetupParameters Parameters { get; set; }
        public static TaskCompletionSource<bool> WriteResult { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                case "get_Parameters":
                    return Parameters;
                case "get_ProductInfo":
                    return new ProductInfo();
                case "get_ProductType":
                    return ProductTypeFactory.GetAll().First(t => t.Capabilities.TypeCapabilities.SupportsMozart);
                case "GetWisaSettingsAsync":
                    return Task.FromResult(new WisaSettings(false, false));
                case "GetPowerLinkSettingsAsync":
                    return Task.FromResult(new PowerlinkSettings(0, PowerLinkSettingsChannelSelect.Left, true));
                case "SetWisaSettingAsync":
                    Calls.Add(targetMethod.Name);
                    return WriteResult.Task;
                case "ShowNotification":
                    Calls.Add(((NotificationMessage)args[0]).Type == NotificationType.Error ? "Error" : "Notification");
                    return null;
                case "NextComponentAsync":
                    Calls.Add(targetMethod.Name);
                    return Task.CompletedTask;
            }

            return Answer(targetMethod.ReturnType);
        }

        private static object Answer(Type type)
        {
            if (type == typeof(void))
                return null;
            if (type == typeof(Task))
                return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0])
                    .Invoke(null, [Answer(type.GetGenericArguments()[0])]);
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (type.IsInterface && !type.IsGenericType)
                return typeof(DispatchProxy).GetMethods().Single(m => m.Name == nameof(DispatchProxy.Create) && m.GetGenericArguments().Length == 2)
                    .MakeGenericMethod(type, typeof(Speaker)).Invoke(null, null);
            return null;
        }
    }

    /// <summary>
    /// The page opened for the speaker, with wireless shown selected. The speaker's settings are
    /// handed over as the page's load reads them: the load itself opens the app's loader, which
    /// animates on a window this test has not got.
    /// </summary>
    private static async Task<SpeakerConnectionSelectionViewModel> OpenAsync()
    {
        Speaker.Calls.Clear();
        Speaker.WriteResult = new TaskCompletionSource<bool>();
        Speaker.Parameters = new SetupParameters(SetupStartType.Manual) { Product = DispatchProxy.Create<IProduct, Speaker>() };
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IProductSetupConductor, Speaker>())
            .AddSingleton(DispatchProxy.Create<IDialogService, Speaker>())
            .AddSingleton(DispatchProxy.Create<INavigationService, Speaker>())
            .AddSingleton(DispatchProxy.Create<IAppLoader, Speaker>())
            .BuildServiceProvider());

        var page = new SpeakerConnectionSelectionViewModel(
            new Lazy<ITinyMessengerHub>(DispatchProxy.Create<ITinyMessengerHub, Speaker>()),
            new Lazy<ISpeakerLinkGroupManager>(DispatchProxy.Create<ISpeakerLinkGroupManager, Speaker>()),
            DispatchProxy.Create<IAppServices, Speaker>(),
            DispatchProxy.Create<IAppManagers, Speaker>());
        await page.SetParametersAsync(new Dictionary<string, string>());
        var product = Speaker.Parameters.Product;
        typeof(SpeakerConnectionSelectionViewModel).GetField("_wisaSettings", BindingFlags.NonPublic | BindingFlags.Instance)!
            .SetValue(page, await product.Wisa.GetWisaSettingsAsync());
        typeof(SpeakerConnectionSelectionViewModel).GetField("_powerlinkSettings", BindingFlags.NonPublic | BindingFlags.Instance)!
            .SetValue(page, await product.Powerlink.GetPowerLinkSettingsAsync());
        page.WisaPowerLinkActionViewModel.Value = true;
        return page;
    }

    private static async Task WaitForAsync(string call)
    {
        for (var wait = 0; wait < 50 && !Speaker.Calls.Contains(call); wait++)
        {
            await Task.Delay(100);
        }
    }

    [Fact]
    public async Task SavingWirelessMovesSetupOnOnlyAfterTheSpeakerHasTakenIt()
    {
        var page = await OpenAsync();

        page.FooterViewModel.Primary.Command.Execute(null);
        await WaitForAsync("SetWisaSettingAsync");
        await Task.Delay(300);
        Assert.Equal(["SetWisaSettingAsync"], Speaker.Calls);

        Speaker.WriteResult.SetResult(true);
        await WaitForAsync("NextComponentAsync");
        Assert.Equal(["SetWisaSettingAsync", "NextComponentAsync"], Speaker.Calls);
    }

    [Fact]
    public async Task AWirelessChoiceTheSpeakerRefusesShowsAnErrorAndSetupStays()
    {
        var page = await OpenAsync();

        page.FooterViewModel.Primary.Command.Execute(null);
        Speaker.WriteResult.SetResult(false);
        await WaitForAsync("Error");
        await Task.Delay(300);

        Assert.Equal(["SetWisaSettingAsync", "Error"], Speaker.Calls);
    }

    [Fact]
    public async Task AWirelessWriteThatThrowsShowsAnErrorAndSetupStays()
    {
        var page = await OpenAsync();

        page.FooterViewModel.Primary.Command.Execute(null);
        Speaker.WriteResult.SetException(new TimeoutException("The speaker did not answer"));
        await WaitForAsync("Error");
        await Task.Delay(300);

        Assert.Equal(["SetWisaSettingAsync", "Error"], Speaker.Calls);
    }
}
