using OneApp.Core.Data.Mail;
using OneApp.Core.Models.Mail;

namespace OneApp.Managers;

/// <summary>
/// Sends error reports and feedback to the cloud, optionally with the app's log files attached.
/// </summary>
public interface ISupportGateway
{
    Task<bool> SubmitErrorAsync(ErrorReportData errorReportData, bool includeLogFiles = true);

    Task<bool> SubmitFeedbackAsync(CloudApiRegisterFeedbackModel feedbackModel, bool includeLogFiles = true);
}
