using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using OneApp.Common;
using OneApp.Models;
using OneApp.Resources;
using OneApp.Services;
using OneApp.Views;
using Xamarin.Forms;
using static OneApp.Models.PunchRequestModel;

namespace OneApp.ViewModels
{
    /// <summary>
    /// Status board and punch buttons of the home page. A punch asks for labor levels when the
    /// employee's prompt settings say so, adds the location the user settings ask for, sends the
    /// punch and reloads the board.
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        UserService userService;
        EmployeeHomeService employeeHomeService;
        PlatformServices platformService;
        PunchService punchService;
        LaborLevelService laborLevelService;
        INavigation navigation;
        EmployeeHomeModel homeModel;

        string employeeFullName, currentShiftHeader, currentShiftHoursFormated, currentPunchLLName;
        Color punchStatusWidgetBackgroundColor = Color.Gray;
        bool clockInAvailable, clockOutAvailable, startLunchAvailable, endLunchAvailable, startBreakAvailable, endBreakAvailable, transferAvailable;

        /// <summary>
        /// Raised after each load with the punch the employee most likely makes next.
        /// </summary>
        public event Func<TransactionTypes, Task> HighlightNextLogicalPunch;

        public ICommand ClockInCommand { get; private set; }
        public ICommand ClockOutCommand { get; private set; }
        public ICommand StartMealCommand { get; private set; }
        public ICommand EndMealCommand { get; private set; }
        public ICommand StartBreakCommand { get; private set; }
        public ICommand EndBreakCommand { get; private set; }
        public ICommand TransferCommand { get; private set; }
        public ICommand CurrentPunchLLNameCommand { get; private set; }

        public HomeViewModel(UserService userService, EmployeeHomeService employeeHomeService, PlatformServices platformService, PunchService punchService, LaborLevelService laborLevelService, INavigation navigation)
        {
            this.userService = userService;
            this.employeeHomeService = employeeHomeService;
            this.platformService = platformService;
            this.punchService = punchService;
            this.laborLevelService = laborLevelService;
            this.navigation = navigation;

            // The buttons pass the transaction type number as their command parameter.
            ClockInCommand = ClockOutCommand = StartMealCommand = EndMealCommand = StartBreakCommand = EndBreakCommand = TransferCommand =
                new Command<string>(async (type) => await Punch((TransactionTypes)int.Parse(type)));
            CurrentPunchLLNameCommand = new Command(async () => await ShowCurrentPunchLaborLevels());
        }

        public string EmployeeFullName { get { return employeeFullName; } set { SetProperty(ref employeeFullName, value); } }
        public string CurrentShiftHeader { get { return currentShiftHeader; } set { SetProperty(ref currentShiftHeader, value); } }
        public string CurrentShiftHoursFormated { get { return currentShiftHoursFormated; } set { SetProperty(ref currentShiftHoursFormated, value); } }
        public string CurrentPunchLLName { get { return currentPunchLLName; } set { SetProperty(ref currentPunchLLName, value); OnPropertyChanged(nameof(IsCurrentPunchLLNameVisible)); } }
        public bool IsCurrentPunchLLNameVisible { get { return !string.IsNullOrEmpty(currentPunchLLName); } }
        public Color PunchStatusWidgetBackgroundColor { get { return punchStatusWidgetBackgroundColor; } set { SetProperty(ref punchStatusWidgetBackgroundColor, value); } }
        public Color PunchStatusWidgetTextColor { get { return Color.White; } }
        public double PunchWidgetOverlay { get { return IsBusy ? 0.5 : 1; } }
        public bool ClockInAvailable { get { return clockInAvailable; } set { SetProperty(ref clockInAvailable, value); } }
        public bool ClockOutAvailable { get { return clockOutAvailable; } set { SetProperty(ref clockOutAvailable, value); } }
        public bool StartLunchAvailable { get { return startLunchAvailable; } set { SetProperty(ref startLunchAvailable, value); } }
        public bool EndLunchAvailable { get { return endLunchAvailable; } set { SetProperty(ref endLunchAvailable, value); } }
        public bool StartBreakAvailable { get { return startBreakAvailable; } set { SetProperty(ref startBreakAvailable, value); } }
        public bool EndBreakAvailable { get { return endBreakAvailable; } set { SetProperty(ref endBreakAvailable, value); } }
        public bool TransferAvailable { get { return transferAvailable; } set { SetProperty(ref transferAvailable, value); } }
        public StatusBoardModel.StatusTypes WorkStatus { get { return homeModel?.WorkStatus ?? StatusBoardModel.StatusTypes.Absent; } }

        public async Task ReloadHomePageDataAsync()
        {
            SetBusy(true);
            try
            {
                homeModel = await employeeHomeService.GetEmployeeHomeDataAsync();
                EmployeeFullName = homeModel.EmployeeFullName;
                CurrentShiftHeader = homeModel.CurrentShiftHeader;
                CurrentShiftHoursFormated = homeModel.CurrentShiftHoursFormated;
                var working = homeModel.WorkStatus == StatusBoardModel.StatusTypes.Working;
                ClockInAvailable = homeModel.WorkStatus == StatusBoardModel.StatusTypes.Absent || homeModel.WorkStatus == StatusBoardModel.StatusTypes.Out;
                ClockOutAvailable = working;
                StartLunchAvailable = homeModel.StartLunchAvailable;
                EndLunchAvailable = homeModel.EndLunchAvailable;
                StartBreakAvailable = homeModel.StartBreakAvailable;
                EndBreakAvailable = homeModel.EndBreakAvailable;
                TransferAvailable = homeModel.TransferAvialable;
                PunchStatusWidgetBackgroundColor = working ? Color.Green
                    : (homeModel.WorkStatus == StatusBoardModel.StatusTypes.AtLunch || homeModel.WorkStatus == StatusBoardModel.StatusTypes.OnBreak) ? Color.Orange : Color.Gray;
                CurrentPunchLLName = homeModel.CurrentPunchDetails?.LaborLevels == null ? null
                    : string.Join(" / ", homeModel.CurrentPunchDetails.LaborLevels.Select(l => l.Value));
                OnPropertyChanged(nameof(WorkStatus));

                var highlight = HighlightNextLogicalPunch;
                if (highlight != null)
                {
                    // Not awaited: the page delays its first highlight and the board must not wait.
                    _ = highlight(homeModel.NextLogicalPunch);
                }
            }
            catch (UserException ex)
            {
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, ex.Message, GlobalResource.OK);
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, GlobalResource.Error_Unknown, GlobalResource.OK);
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// Asks for location permission after a new sign-in, or later while the platform may still
        /// prompt; the user settings decide whether it is needed at all.
        /// </summary>
        public async Task InitiateLocationPermission(bool isRegistration)
        {
            if (isRegistration || platformService.CanPromptLocationPermission())
            {
                await userService.RequestLocationPermission();
            }
        }

        async Task Punch(TransactionTypes transactionType)
        {
            if (IsBusy || homeModel == null)
            {
                return;
            }

            SetBusy(true);
            try
            {
                TransactionLogger transactionLogger = TransactionLogger.CreateInstance();
                transactionLogger.Begin(transactionType.ToString());

                List<int> llDetailIDs = null;
                string notes = null;
                var prompts = homeModel.PunchLLPromptConfig;
                if (prompts != null && prompts.PunchLLPromptEnabled && prompts.LLPromptEnabledTransactionTypes != null && prompts.LLPromptEnabledTransactionTypes.Contains(transactionType))
                {
                    var details = await AskLaborLevels(prompts);
                    if (details == null)
                    {
                        // Cancelled on the labor level page: no punch.
                        return;
                    }
                    llDetailIDs = details.LaborLevelDetails.OrderBy(d => d.LaborLevelPosition).Select(d => d.LaborLevelDetailID).ToList();
                    notes = details.Notes;
                }

                var userSettings = await userService.GetUsertSettingsAsync();
                var location = await punchService.GetPunchLocationAsync(platformService, userSettings);
                await punchService.AddPunch(transactionType, llDetailIDs, notes, location, transactionLogger.GetTransactionID());
                await transactionLogger.End(string.Empty);
                SetBusy(false);
                await ReloadHomePageDataAsync();
            }
            catch (UserException ex)
            {
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, ex.Message, GlobalResource.OK);
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
                await platformService.PlatformAlertAsync(GlobalResource.Error_Text, GlobalResource.PunchFailed, GlobalResource.OK);
            }
            finally
            {
                SetBusy(false);
            }
        }

        async Task<LLDetailsModalPageData> AskLaborLevels(LLPromptsModel prompts)
        {
            var laborLevels = await punchService.GetPunchLaborLevelData();
            var pageModel = new LLDetailsPageModel
            {
                PageTitle = GlobalResource.LaborLevelPageTitle,
                LaborLevelHierarchyEnabled = prompts.ImpliedHierarchyEnabled,
                LaborLevelDetails = laborLevels.OrderBy(l => l.OrdinalPosition).Select(l => new SelectedLLDetailsModel(l)).ToList()
            };
            var taskDetails = new TaskCompletionSource<LLDetailsModalPageData>();
            await navigation.PushModalAsync(new LLDetailsModalPage(new LLDetailsViewModel(pageModel, laborLevelService, navigation, taskDetails)));
            return await taskDetails.Task;
        }

        async Task ShowCurrentPunchLaborLevels()
        {
            var laborLevels = homeModel?.CurrentPunchDetails?.LaborLevels;
            if (laborLevels == null || laborLevels.Count == 0)
            {
                return;
            }

            var pageModel = new LLDetailsPageModel
            {
                PageTitle = GlobalResource.Details,
                Notes = homeModel.CurrentPunchDetails.EmpNotes,
                LaborLevelDetails = laborLevels.Select(l => new SelectedLLDetailsModel(l)).ToList()
            };
            await navigation.PushModalAsync(new LLDetailsModalPage(new LLDetailsViewModel(pageModel, laborLevelService, navigation, null, true)));
        }

        void SetBusy(bool busy)
        {
            IsBusy = busy;
            OnPropertyChanged(nameof(PunchWidgetOverlay));
        }
    }
}
