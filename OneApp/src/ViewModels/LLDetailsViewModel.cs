using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using OneApp.Common;
using OneApp.Models;
using OneApp.Resources;
using OneApp.Services;
using OneApp.Views;
using Xamarin.Forms;

namespace OneApp.ViewModels
{
    /// <summary>
    /// Shows the labor levels of a punch. Editable: each level can be changed through the select
    /// page, Save hands the choice back and Cancel hands back null. Read-only: Back only.
    /// </summary>
    public class LLDetailsViewModel : BaseViewModel
    {
        LLDetailsPageModel pageModel;
        LaborLevelService laborLevelService;
        INavigation navigation;
        TaskCompletionSource<LLDetailsModalPageData> taskDetails;

        public string Title { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool IsVisible { get { return !IsReadOnly; } }
        public ObservableCollection<LLDetailItem> LLDetailItems { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        public LLDetailsViewModel(LLDetailsPageModel pageModel, LaborLevelService laborLevelService, INavigation navigation, TaskCompletionSource<LLDetailsModalPageData> taskDetails, bool isReadOnly = false)
        {
            this.pageModel = pageModel;
            this.laborLevelService = laborLevelService;
            this.navigation = navigation;
            this.taskDetails = taskDetails;
            Title = pageModel.PageTitle;
            IsReadOnly = isReadOnly;
            LLDetailItems = new ObservableCollection<LLDetailItem>(pageModel.LaborLevelDetails.Select(d => new LLDetailItem(d, !isReadOnly, this)));
            SaveCommand = new Command(async () => await Close(new LLDetailsModalPageData { Notes = pageModel.Notes, LaborLevelDetails = pageModel.LaborLevelDetails }));
            CancelCommand = new Command(async () => await Close(null));
            BackCommand = new Command(async () => await Close(null));
        }

        async Task Close(LLDetailsModalPageData data)
        {
            if (taskDetails == null || taskDetails.TrySetResult(data))
            {
                await navigation.PopModalAsync();
            }
        }

        /// <summary>
        /// Opens the select page for one level; with the hierarchy on, the levels above it narrow
        /// the choices.
        /// </summary>
        async Task SelectDetail(LLDetailItem item)
        {
            if (IsReadOnly || IsBusy)
            {
                return;
            }

            IsBusy = true;
            try
            {
                var previousIDs = pageModel.LaborLevelHierarchyEnabled
                    ? pageModel.LaborLevelDetails.Where(d => d.LaborLevelPosition < item.Model.LaborLevelPosition && d.LaborLevelDetailID != 0).Select(d => d.LaborLevelDetailID).ToList()
                    : new List<int>();
                var details = await laborLevelService.GetEmployeeLaborLevelDetails(item.Model.LaborLevelID, previousIDs);
                var taskSelect = new TaskCompletionSource<EmployeeLaborLevelDetail>();
                await navigation.PushModalAsync(new LLDetailSelectModalPage(new LLDetailSelectViewModal(item.Name, details, navigation, taskSelect)));
                var selected = await taskSelect.Task;
                if (selected != null)
                {
                    item.Model.LaborLevelDetailID = selected.LLDetailID;
                    item.Model.LaborLevelDetailName = selected.LLDetailDisplayName;
                    item.Details = selected.LLDetailDisplayName;
                }
            }
            catch (UserException ex)
            {
                ErrorText = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
                ErrorText = GlobalResource.Error_Unknown;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public class LLDetailItem : BaseViewModel
        {
            string details;

            public SelectedLLDetailsModel Model { get; private set; }
            public string Name { get; private set; }
            public bool IsEditIconVisible { get; private set; }
            public ICommand ItemTapCommand { get; private set; }

            public LLDetailItem(SelectedLLDetailsModel model, bool isEditable, LLDetailsViewModel owner)
            {
                Model = model;
                Name = model.LaborLevelName;
                details = string.IsNullOrEmpty(model.LaborLevelDetailName) ? GlobalResource.Unassigned : model.LaborLevelDetailName;
                IsEditIconVisible = isEditable;
                ItemTapCommand = new Command(async () => await owner.SelectDetail(this));
            }

            public string Details
            {
                get { return details; }
                set { SetProperty(ref details, value); }
            }
        }
    }
}
