using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using OneApp.Models;
using Xamarin.Forms;

namespace OneApp.ViewModels
{
    /// <summary>
    /// Lets the employee search and pick one labor level detail; the pick (or null on Back) is
    /// handed back through the completion source and the page closes.
    /// </summary>
    public class LLDetailSelectViewModal : BaseViewModel
    {
        INavigation navigation;
        List<EmployeeLaborLevelDetail> llDetails;
        TaskCompletionSource<EmployeeLaborLevelDetail> taskSelect;
        string searchText;
        List<EmployeeLaborLevelDetail> filteredLLDetails;

        public string HeaderText { get; private set; }
        public EmployeeLaborLevelDetail SelectedEmployeeLaborLevelDetail { get; set; }
        public ICommand ItemTappedCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        public LLDetailSelectViewModal(string headerText, List<EmployeeLaborLevelDetail> llDetails, INavigation navigation, TaskCompletionSource<EmployeeLaborLevelDetail> taskSelect)
        {
            this.HeaderText = headerText;
            this.llDetails = llDetails ?? new List<EmployeeLaborLevelDetail>();
            this.navigation = navigation;
            this.taskSelect = taskSelect;
            filteredLLDetails = this.llDetails;
            ItemTappedCommand = new Command(async () => await Close(SelectedEmployeeLaborLevelDetail));
            BackCommand = new Command(async () => await Close(null));
        }

        public string SearchText
        {
            get { return searchText; }
            set
            {
                SetProperty(ref searchText, value);
                FilteredLLDetails = string.IsNullOrEmpty(value) ? llDetails
                    : llDetails.Where(d => d.LLDetailDisplayName != null && d.LLDetailDisplayName.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
        }

        public List<EmployeeLaborLevelDetail> FilteredLLDetails
        {
            get { return filteredLLDetails; }
            private set { SetProperty(ref filteredLLDetails, value); }
        }

        async Task Close(EmployeeLaborLevelDetail selected)
        {
            // Only the first answer counts; a second tap while closing changes nothing.
            if (taskSelect.TrySetResult(selected))
            {
                await navigation.PopModalAsync();
            }
        }
    }
}
