/*
 * Turns the repository's employee home response into the model the home screen shows.
 * GetEmployeeHomeDataAsync fetches the response and lets ProcessStatusBoardData build the model
 * with the formatted current-shift time and header. It then copies break, lunch, transfer,
 * labor-level prompt, next-punch, name and status fields onto that model. API failures are
 * rethrown as UserException carrying a message from the base class.
 */
using System;
using System.Threading.Tasks;
using OneApp.Common;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using OneApp.Resources;
namespace OneApp.Services
{
    public class EmployeeHomeService : BaseService
    {
        private readonly IEmployeeHomeRepository employeeHomeRepository;
        public EmployeeHomeService(IEmployeeHomeRepository empHomeRepo)
        {
            employeeHomeRepository = empHomeRepo;
        }

        public async Task<EmployeeHomeModel> GetEmployeeHomeDataAsync()
        {
            try
            {
                EmployeeHomeResponseModel result = await employeeHomeRepository.GetEmployeeHomeDataAsync();
                EmployeeHomeModel conversionResult = ProcessStatusBoardData(result);
                // BreakLunchAvailability and StatusBoardModel are read without null checks, so a
                // response missing either throws NullReferenceException, which the APIException
                // handler does not convert.
                conversionResult.StartBreakAvailable = result.BreakLunchAvailability.StartBreakAllowed;
                conversionResult.EndBreakAvailable = result.BreakLunchAvailability.EndBreakAllowed;
                conversionResult.StartLunchAvailable = result.BreakLunchAvailability.StartLunchAllowed;
                conversionResult.EndLunchAvailable = result.BreakLunchAvailability.EndLunchAllowed;
                // The response flags transfer as hidden, so availability is its negation.
                conversionResult.TransferAvialable = !result.IsHideTransfer;
                conversionResult.PunchLLPromptConfig = result.LLPrompts;
                conversionResult.NextLogicalPunch = result.NextLogicalPunch;
                conversionResult.EmployeeFullName = result.EmployeeFullName;
                conversionResult.CurrentPunchDetails = result.StatusBoardModel.CurrentPunchDetails;
                conversionResult.WorkStatus = result.StatusBoardModel.WorkStatus;
                return conversionResult;
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }
        private EmployeeHomeModel ProcessStatusBoardData(EmployeeHomeResponseModel employeeHomeRespModel)
        {
            EmployeeHomeModel employeeHomeModel = new EmployeeHomeModel();
            // Formats signed seconds as whole hours and minutes: 5400 gives "1h 30m", -5400 gives
            // "-1h 30m", and 3599 rounds to 60 minutes, which carries into "1h 0m".
            Func<double, string> timeParser = (seconds) =>
            {
                string timeFormated = string.Empty;
                double totalMinutes = Math.Abs(seconds) / 3600;
                var hours = Math.Floor(totalMinutes);

                // The remainder keeps the sign of seconds, so Abs is applied after rounding;
                // Math.Round's default rounds halves to even, so 30.5 minutes becomes 30.
                double minutes = Math.Abs(Math.Round(((seconds % 3600) / 60)));
                if (minutes == 60)
                {
                    hours++;
                    minutes = 0;
                }
                // A duration that rounds to zero, such as -20 seconds, prints "0h 0m" with no
                // minus sign.
                if (hours != 0 || minutes != 0)
                {
                    timeFormated = (seconds < 0 ? "-" : string.Empty) + hours + "h " + minutes + "m";
                }
                else
                {
                    timeFormated = "0h 0m";
                }
                return timeFormated;
            };

            if (employeeHomeRespModel.StatusBoardModel.ShiftInfo == null)
            {
                //clocked-out in start day or new day
                employeeHomeModel.CurrentShiftHoursFormated = timeParser(0);
                employeeHomeModel.CurrentShiftHeader = GlobalResource.CurrentStatus_ClockOut;
            }
            else
            {
                var currentDate = DateTime.UtcNow;

                //The seconds of current date and punch date are often slightly different due
                //to when the processor executed the code, setting the TimeStampDateTime second
                //field to 0 so the difference of both are not mistaken by a different minute
                //due to current date having a few seconds extra
                currentDate = currentDate.AddSeconds(-currentDate.Second);

                // DateTime subtraction ignores Kind, so TransactionUTCDateTime must already be UTC
                // to measure elapsed time against UtcNow; a transaction later than now gives a
                // negative duration.
                TimeSpan diff = currentDate.Subtract(
                    employeeHomeRespModel.StatusBoardModel.TransactionUTCDateTime
                        .AddSeconds(-employeeHomeRespModel.StatusBoardModel.TransactionUTCDateTime.Second));

                employeeHomeModel.CurrentShiftHoursFormated = timeParser(diff.TotalSeconds);
                employeeHomeModel.CurrentShiftHeader = employeeHomeRespModel.StatusBoardModel.ShiftInfo.CurrentShiftHeaderText;
            }

            return employeeHomeModel;
        }


    }
}
