/*
 * Backs a developer page with one checkbox that mirrors a stored boolean preference. The stored
 * value is read into the checkbox when the view initializes, and each time the checkbox's command
 * fires its current value is written back under the same key.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Storage;
using OneApp.Layouts.Archetypes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Menu.Developer
{
    public class DisableSoftwareUpdatePageModel : FixedArchetypeModel
    {
        private readonly IStorageService _storageService;
        /// <summary>
        /// Shared by load and save; values already stored under a different key would no longer be
        /// read.
        /// </summary>
        private readonly string _key = "DisableSoftwareUpdate";
        public CheckboxActionCellViewModel CheckboxVM { get; }

        public DisableSoftwareUpdatePageModel(IStorageService storageService) 
        {
            PageTitle = "Disable Update";
            _storageService = storageService;
            CheckboxVM = new CheckboxActionCellViewModel("Disable Software Updates when setting up a new device")
            {
                TitleLines = 2,
                CheckedCommand = new Microsoft.Maui.Controls.Command<CheckboxActionCellViewModel>((checkbox) => UpdateDataInLocalStorage(checkbox.Value))
            };
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string?> parameters)
        {
            // Falls back to false, unchecked, when nothing has been stored under the key yet.
            CheckboxVM.Value = _storageService.LoadPreference(_key, false);
            return base.OnViewInitializedAsync(parameters);
        }

        private void UpdateDataInLocalStorage(bool value)
        {
            _storageService.SavePreference(_key, value);
        }
    }
}
