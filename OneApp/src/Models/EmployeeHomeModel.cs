/*
 * Flat set of properties for employee home data: name, shift text and hours, work status,
 * availability flags for each break, lunch and transfer action, prompt settings and the next punch
 * type. The static import lets TransactionTypes appear unqualified.
 */
using static OneApp.Models.PunchRequestModel;

namespace OneApp.Models
{
  /// <summary>
  /// Employee Home Model class
  /// </summary>
  public class EmployeeHomeModel
  {
    public string EmployeeFullName { get; set; }

    public string CurrentShiftHeader { get; set; }

    public string CurrentShiftHoursFormated { get; set; }

    public StatusBoardModel.StatusTypes WorkStatus { get; set; }

    public bool StartBreakAvailable { get; set; }

    public bool EndBreakAvailable { get; set; }

    public bool StartLunchAvailable { get; set; }

    public bool EndLunchAvailable { get; set; }

    public bool TransferAvialable { get; set; }

    public LLPromptsModel PunchLLPromptConfig { get; set; }

    public TransactionTypes NextLogicalPunch { get; set; }

    public CurrentPunchDetailModel CurrentPunchDetails { get; set; }
  }
}
