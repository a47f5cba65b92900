using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.Controls.ViewModels.Sheets;

/// <summary>
/// Interface for the sheet manager.
/// </summary>
public interface ISheetManagerBase
{
    /// <summary>
    /// Displays a list sheet asynchronously.
    /// </summary>
    /// <param name="model">The <see cref="ListSheetModel" /> model to display in the sheet.</param>
    /// <param name="isLongList">An optional parameter indicating whether the list to be displayed is long or not.</param>
    /// <returns>Task containing the result of sheet modal</returns>
    Task DisplayListSheetAsync(ListSheetModel model, bool isLongList = false);

    /// <summary>
    /// Displays a grouped list sheet asynchronously.
    /// </summary>
    /// <param name="model">The <see cref="GroupedListSheetModel" /> model to display in the sheet.</param>
    /// <returns>Task containing the result of sheet modal</returns>
    Task DisplayGroupedListSheetAsync(GroupedListSheetModel model);

    /// <summary>
    /// Displays an updatable list sheet asynchronously.
    /// </summary>
    /// <param name="model">The <see cref="UpdatableListSheetModel" /> model to display in the sheet.</param>
    /// <returns>Task containing the result of sheet modal</returns>
    Task DisplayUpdatableListSheetAsync(UpdatableListSheetModel model);

    /// <summary>
    /// Displays a radio list sheet asynchronously.
    /// </summary>
    /// <param name="model">The <see cref="RadioListSheetModel" /> model to display in the sheet.</param>
    /// <returns>Task containing the result of sheet modal</returns>
    Task DisplayRadioListSheetAsync(RadioListSheetModel model);

    /// <summary>
    /// Displays a list of options for selection asynchronously.
    /// </summary>
    /// <param name="title">The title of the selection list.</param>
    /// <param name="options">The list of options to be displayed for selection.</param>
    /// <param name="selectedOption">The currently selected option.</param>
    /// <param name="showRightImage">Defines if the right image should be shown.</param>
    /// <param name="description">Summary of the options.</param>
    /// <param name="descriptionMeta">Context on the list of options.</param>
    /// <param name="isLongList">An optional parameter indicating whether the list to be displayed is long or not.</param>
    /// <returns>Task containing the selected option as string value.</returns>
    Task<string> DisplaySelectListAsync(string title, List<string> options, string selectedOption, bool showRightImage = true, string description = null, string descriptionMeta = null, bool isLongList = false);

    /// <summary>
    /// Displays a list of options for selection asynchronously.
    /// </summary>
    /// <param name="title">The title of the selection list.</param>
    /// <param name="options">The list of options to be displayed for selection.</param>
    /// <param name="description">Summary of the options.</param>
    /// <param name="descriptionMeta">Context on the list of options.</param>
    /// <param name="isLongList">An optional parameter indicating whether the list to be displayed is long or not.</param>
    /// <returns>Task containing the selected option as <see cref="CommandActionCellViewModel"/> value.</returns>
    Task<CommandActionCellViewModel> DisplaySelectListAsync(string title, List<CommandActionCellViewModel> options, string description = null, string descriptionMeta = null, bool isLongList = false);

    /// <summary>
    /// Displays a list of options sheet asynchronously.
    /// </summary>
    /// <param name="model">The <see cref="ListOfOptionsSheetModel{TData}" /> model to display in the sheet.</param>
    /// <returns>Task containing the result of sheet modal</returns>
    Task<SheetOption<TData>> DisplayListOfOptionsSheetAsync<TData>(ListOfOptionsSheetModel<TData> model);

    /// <summary>
    /// Dispaly a basic selection sheet
    /// </summary>
    /// <param name="model">Sheet model</param>
    /// <returns> bool operation result if user clicked one of the options, null if closed by other way </returns>
    /// <exception cref="NullReferenceException"></exception>
    Task<bool?> DisplayBasicSelectionSheetAsync(BasicSelectionSheetModel model);

    /// <summary>
    /// Dispaly a dark selection sheet
    /// </summary>
    /// <param name="model">Sheet model</param>
    /// <exception cref="NullReferenceException"></exception>
    Task DisplayDarkSelectionSheetAsync(DarkSelectionSheetModel model);

    /// <summary>
    /// Displays a navigation sheet
    /// </summary>
    /// <param name="model">Sheet model</param>
    /// <returns> bool operation result if user clicked cancel button , null if closed by other way </returns>
    /// <exception cref="NullReferenceException"></exception>
    Task<bool> DisplayNavigationSheetAsync(NavigationSheetModel model);

    /// <summary>
    /// Displays a multiroom sheet
    /// </summary>
    Task DisplayMultiroomSheet();

    /// <summary>
    /// Displays a CD Changer Sheet.
    /// </summary>
    Task DisplayCDChangerSheetAsync(CDChangerSheetModel model);
}
