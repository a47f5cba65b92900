/*
 * Builds a developer list with one switch cell per A/B toggle from the toggle manager. Flipping a
 * switch writes the new value onto the toggle object, saves it as a preference keyed by the cell
 * title, and then runs the toggle's action, if it has one.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Storage;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Menu.Developer.ABToggles;

public class ABTogglesPageViewModel : ListArchetypeViewModel
{
    private readonly IStorageService _storageService;
    private readonly IABToggleManager _toggleManager;

    public ABTogglesPageViewModel(IABToggleManager toggleManager,
                                  IStorageService storageService)
    {
        _toggleManager = toggleManager;
        _storageService = storageService;
        PageTitle = "ABToggles";
        CreateItems();
    }

    private void CreateItems()
    {
        // Select is deferred. The ObservableCollection constructor enumerates it once, so each
        // cell is created once and keeps its toggle in ItemData.
        var toggles = _toggleManager.GetToggles().Select(abToggle =>
        {
            return new SwitchActionCellViewModel(abToggle.Name, abToggle.IsOn)
            {
                ItemData = abToggle,
                ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(SwitchToogled),
            };
        });

        ActionList = new ObservableCollection<ActionCellBaseViewModel>(toggles);
    }

    private void SwitchToogled(SwitchActionCellViewModel model)
    {
        // Cells whose ItemData is not an ABToggle are ignored.
        if (model.ItemData is ABToggle abToggle)
        {
            // The value is set and saved before Action runs, so the action sees the new state. The
            // preference key is the cell title, which was set from abToggle.Name.
            abToggle.IsOn = model.Value;
            _storageService.SavePreference(model.Title, model.Value);
            abToggle.Action?.Invoke();
        }
    }
}
