/*
 * List sheet holding a radio group, optional buttons and two closing flags. CloseSheet raises
 * OnShouldClose for the view.
 */
using System;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.Controls.ViewModels.Sheets;

public class RadioListSheetModel : ListSheetModelBase
{
    /// <summary>
    /// closeOnSelect defaults to true and delayCloseOnSelectToSeeChange to false. This model only
    /// stores the two flags and never closes itself.
    /// </summary>
    public RadioListSheetModel(string title, string description = "",
        RadioGroupViewModel radioGroup = null, BaseButtonContainerViewModel baseButtonContainerViewModel = null,
        string metaDescription = "", bool closeOnSelect = true, bool delayCloseOnSelectToSeeChange = false)
        : base(title, description, metaDescription)
    {
        CloseOnSelect = closeOnSelect;
        RadioGroup = radioGroup;
        ButtonsContainerViewModel = baseButtonContainerViewModel;
        DelayCloseOnSelectToSeeChange = delayCloseOnSelectToSeeChange;
    }

    public event EventHandler OnShouldClose;

    public bool CloseOnSelect { get; }
    public bool DelayCloseOnSelectToSeeChange { get; }

    public RadioGroupViewModel RadioGroup { get; }
    public BaseButtonContainerViewModel ButtonsContainerViewModel { get; }

    public void CloseSheet()
    {
        // With no subscriber, the call does nothing.
        OnShouldClose?.Invoke(this, EventArgs.Empty);
    }
}
