using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.SweetSpot;
using Xunit;

namespace OneApp.Tests.ProductControl;

/// <summary>Shares the app-wide ServiceHelper with the other product control tests, so they run one at a time.</summary>
[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class FlexibleSweetSpotExperienceSheetModelTests
{
    /// <summary>Answers the calls the sheet makes: a Mozart product, the manager's start result, a silent hub.</summary>
    public class Answering : DispatchProxy
    {
        public SweetSpotResult StartResult { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            "get_ProductType" => ProductTypeFactory.GetAll().First(t => t.Capabilities.TypeCapabilities.SupportsMozart),
            nameof(ISweetSpotManager.StartBringSoundToMeAsync) => Task.FromResult<(SweetSpotResult, ISweetSpotSession)>((StartResult, null)),
            _ => null
        };
    }

    private static async Task<FlexibleSweetSpotExperienceSheetModel> StartWithResultAsync(SweetSpotResult result)
    {
        var manager = DispatchProxy.Create<ISweetSpotManager, Answering>();
        ((Answering)(object)manager).StartResult = result;
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(manager)
            .AddSingleton(DispatchProxy.Create<ITinyMessengerHub, Answering>())
            .BuildServiceProvider());

        var sheet = new FlexibleSweetSpotExperienceSheetModel(DispatchProxy.Create<IProduct, Answering>())
        {
            StartStatusAnimationCallbackAsync = () => Task.CompletedTask,
            ResetStatusAnimationCallbackAsync = () => Task.CompletedTask,
            StartCalibratingAnimationCallback = () => { },
            ResetCalibratingAnimationCallback = () => { },
        };
        await sheet.StartSweetSpotManagerAsync();
        return sheet;
    }

    [Fact]
    public async Task AFailedSweetSpotCheckShowsTheTextOfItsCauseAndOtherCausesTheGenericFailure()
    {
        var noPermissions = await StartWithResultAsync(SweetSpotResult.NoPermissions);
        Assert.Equal(FeatureResources.FlexibleSweetSpotExperienceFailureNoPermissionsTitle, noPermissions.StatusTitleViewModel.Text);
        Assert.Equal(FeatureResources.FlexibleSweetSpotExperienceFailureNoPermissionsDescription, noPermissions.StatusDescriptionViewModel.Text);
        Assert.Equal(FeatureResources.GeneralTryAgain, noPermissions.CalibrateButtonViewModel.Text);

        var uwbError = await StartWithResultAsync(SweetSpotResult.UwbError);
        Assert.Equal(FeatureResources.FlexibleSweetSpotExperienceFailureGenericTitle, uwbError.StatusTitleViewModel.Text);
    }
}
