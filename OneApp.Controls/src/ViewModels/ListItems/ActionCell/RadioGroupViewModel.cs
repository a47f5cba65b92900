/*
 * Group of radio cells in which selecting one clears the others. Add hooks each cell's
 * ValueChanged to OnRadioItemValueChanged. When a cell turns true, that handler sets every cell
 * with a different id to false, raises RadioSelectionHasChanged with the chosen id and tries
 * RadioSelectionHasChangedCommand. Remove, RemoveAt, RemoveItem and Dispose unhook the handler.
 */
using System.Linq;
using OneApp.Utilities.Extensions;
using OneApp.Controls.Common;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class RadioGroupViewModel : GroupObservableCollection<RadioActionCellViewModel>
{
    public string GroupIdentificationObject { get; protected set; }

    public event EventHandler<string> RadioSelectionHasChanged;

    public Command<RadioActionCellViewModel> RadioSelectionHasChangedCommand { get; set; }

    public RadioGroupViewModel(string groupName = "", string groupIdentificationObject = null, List<RadioActionCellViewModel> items = null)
        : base(groupName)
    {
        if (items != null)
        {
            AddItemRange(items);
        }
        GroupIdentificationObject = groupIdentificationObject;
    }

    /// <summary>
    /// Adds a snapshot of vm's cells to this group and hooks each one here as well. It also takes
    /// over vm's identification object, title and subtitle. vm keeps its own cells and its own
    /// subscriptions.
    /// </summary>
    public void MergeIntoThis(RadioGroupViewModel vm)
    {
        AddItemRange(vm.ToList());
        GroupIdentificationObject = vm.GroupIdentificationObject;
        Title = vm.Title;
        SubTitle = vm.SubTitle;
    }

    public RadioActionCellViewModel GetSelected()
    {
        // Returns the first cell whose Value is true, or null when none is.
        return this.FirstOrDefault((RadioActionCellViewModel x) => x.Value);
    }

    public void AddItemRange(List<RadioActionCellViewModel> radioCells)
    {
        foreach (RadioActionCellViewModel radioCell in radioCells)
        {
            Add(radioCell);
        }
    }

    /// <summary>
    /// Hides the base Add with new, so cells added through a base-typed reference are not hooked.
    /// </summary>
    public new void Add(RadioActionCellViewModel item)
    {
        item.ValueChanged += OnRadioItemValueChanged;
        base.Add(item);
    }

    public new void Remove(RadioActionCellViewModel item)
    {
        CleanUp(item);
        base.Remove(item);
    }

    public new void RemoveAt(int index)
    {
        if (index < base.Count)
        {
            RadioActionCellViewModel item = base[index];
            CleanUp(item);
        }
        base.RemoveAt(index);
    }

    public new void RemoveItem(int index)
    {
        if (index < base.Count)
        {
            RadioActionCellViewModel item = base[index];
            CleanUp(item);
        }
        base.RemoveItem(index);
    }

    public void Dispose()
    {
        foreach (RadioActionCellViewModel item in this)
        {
            CleanUp(item);
        }
    }

    private void CleanUp(RadioActionCellViewModel item)
    {
        item.ValueChanged -= OnRadioItemValueChanged;
    }

    private void OnRadioItemValueChanged(object sender, bool e)
    {
        // Only a cell that became true acts. The false writes made by DeselectOtherRadioItems
        // re-enter this handler and stop here.
        if (sender is RadioActionCellViewModel { Value: not false } radioModel)
        {
            DeselectOtherRadioItems(radioModel.Id);
            this.RadioSelectionHasChanged?.Invoke(this, radioModel.Id);
            Command<RadioActionCellViewModel> radioSelectionHasChangedCommand = RadioSelectionHasChangedCommand;
            if (radioSelectionHasChangedCommand != null)
            {
                radioSelectionHasChangedCommand.TryExecute(radioModel);
            }
        }
    }

    private void DeselectOtherRadioItems(string selectedId)
    {
        foreach (RadioActionCellViewModel item in this)
        {
            // Cells are compared by id, so any cell that shares the selected id is left as it is.
            // Example: with ids a, b and c, setting b true leaves a and c false.
            if (item.Id != selectedId)
            {
                item.Value = false;
            }
        }
    }
}
