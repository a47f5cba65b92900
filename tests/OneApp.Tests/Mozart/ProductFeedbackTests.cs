using OneApp.Cloud;
using OneApp.Cloud.DTO.Product;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// For a product: the cloud asks for the product's feedback once a software version (ProductControlPageModel,
/// ProductFeedbackPage); a beta tester's report (MozartBetaFeedbackPageModel.SendErrorReport) goes to CenterCode
/// (stubs/CenterCode, at ONEAPP_CENTERCODE_URL) as a ticket with the app's log attached.
/// </summary>
[Collection(AppJoin.Globals)]
public class ProductFeedbackTests
{
    [Fact]
    public async Task FeedbackIsAskedOnceAVersionAndABetaReportReachesCenterCode()
    {
        using var centerCode = Music.Stub.Start("CenterCode", "CenterCode stand-in on");
        Environment.SetEnvironmentVariable("ONEAPP_CENTERCODE_URL", centerCode.Url + "/api");
        Environment.SetEnvironmentVariable("ONEAPP_CENTERCODE_ATTACHMENT_URL", centerCode.Url + "/attachments/");
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", "PARIS,FB000013,127.0.0.6");
        try
        {
            using var app = new AppJoin();
            Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
            var feedback = app.Get<IFeedbackManager>();
            Assert.True(await feedback.GetShouldRequestNPSFeedbackAsync("FB000013", "2.0.0"));
            Assert.True(await feedback.SendProductNPSFeedbackAsync(new RegisterNPSFeedback { SerialNumber = "FB000013", SoftwareVersion = "2.0.0", Rating = 9, Reason = "Clear sound" }));
            Assert.False(await feedback.GetShouldRequestNPSFeedbackAsync("FB000013", "2.0.0"));

            var repository = app.Get<IRepository>();
            var configuration = app.Get<IAppConfiguration>();
            var ticket = await repository.SendCenterCodeTicketForMozartAsync(new CenterCodeMozartDto { Summary = "Drops out", Serial = "FB000013", UserEmail = AppJoin.TestEmail }, configuration);
            Assert.NotNull(ticket.Id);
            var log = new Attachments { CurrentAppLog = new Attachment("a line for the tester"u8.ToArray(), "app.log") };
            Assert.True(await repository.AttachAppLogsToCenterCodeForMozartAsync(log, configuration, ticket.Id));
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_CENTERCODE_URL", null);
            Environment.SetEnvironmentVariable("ONEAPP_CENTERCODE_ATTACHMENT_URL", null);
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", null);
        }
    }

    [Fact]
    public async Task ABetaReportsProductChoiceShowsItsNameAndKeepsItsId()
    {
        using var app = new AppJoin();
        var page = app.Get<OneApp.PageModels.Products.Settings.MozartBetaFeedbackPageModel>();
        await page.SetParametersAsync(new Dictionary<string, string> { ["JabberIdKey"] = "1800.1200298.FB000013@products.vendor.example" });
        var products = (OneApp.Controls.ViewModels.ListItems.ActionCell.RadioGroupViewModel)page.GetType().GetProperty("ProductOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(page)!;
        products.Single(p => p.Title == "Jalnoro Balance").Command.Execute(null);
        Assert.Equal(("Jalnoro Balance", "21004"), (page.ProductActionCellViewModel.Title, page.ProductActionCellViewModel.Id));
    }
}
