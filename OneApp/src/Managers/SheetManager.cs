/*
 * Builds each kind of bottom sheet from a caller-supplied model or arguments and hands it to one
 * private helper that shows it through OverlayView.Sheet. Methods that return a value first await
 * the display call and then await a completion task that the sheet itself exposes
 * (TaskCompletionSource, Result, OnCompletionTask or CompletionTask), so their task finishes only
 * once the sheet reports an outcome. The legacy dialog methods turn older menu, message, prompt
 * and input calls into these same sheets, mapping a null outcome to false, -1 or null as each
 * signature needs. The class has no fields, so every display and dismissal depends on the sheet
 * host reached through OverlayView.Sheet.
 */
using OneApp.Application.Models.Products;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Device;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Speaker;
using OneApp.Interfaces;
using OneApp.Pages;
using OneApp.SharedPlatforms.Device;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.SweetSpot;
using OneApp.ViewModels.ProductSelect;
using OneApp.ViewModels.Sheet;
using OneApp.Views.Sheet;
using OneApp.Views.ProductControl.SweetSpot;
using OneApp.Views.ProductSelect;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Controls.Views.Sheets;
using OneApp.Application.Interfaces.Managers;

namespace OneApp.Managers;

/// <summary>
/// Serves two interfaces: the ISheetManager region builds and shows sheets, and the legacy region
/// serves IDialogService by calling back into those sheet methods.
/// </summary>
internal class SheetManager : ISheetManager, IDialogService
{
    #region ISheetManager

    public async Task DisplayProductSetupSelectorSheetAsync(ProductSetup setup, CommunityToolkit.Mvvm.Input.RelayCommand<OneApp.Core.Interfaces.IFoundProduct>? command, List<OneApp.Core.Interfaces.IFoundProduct> foundProducts)
    {
        // Nothing is returned here, so the task ends when the display call returns; a product
        // chosen on this sheet can reach the caller only through the command passed in with the
        // found products.
        ProductSetupSelectorSheet view = new ProductSetupSelectorSheet(new ProductSetupSelectorDialogViewModel(setup, command, foundProducts));
        await DisplaySheetAsync(view);
    }

    public async Task DisplayImpersonationOverlaySheetAsync(IImpersonationManager personationManager)
    {
        ImpersonationAccessInfoSheet view = new ImpersonationAccessInfoSheet(new ImpersonationAccessInfoSheetModel(personationManager));
        await DisplaySheetAsync(view);
    }
    
    public async Task DisplayHeroPatchNotesSheetAsync(HeroPatchNotesSheetModel model)
    {
        HeroPatchNotesSheet view = new HeroPatchNotesSheet(model);
        await DisplaySheetAsync(view);
    }

    public async Task DisplayHeroIntroductionSheetAsync(HeroIntroductionSheetModel model)
    {
        HeroIntroductionSheet view = new HeroIntroductionSheet(model);
        await DisplaySheetAsync(view);
    }
    
    public async Task<SheetOption<TData>?> DisplayListOfOptionsSheetAsync<TData>(ListOfOptionsSheetModel<TData> model)
    {
        ListOfOptionsSheet<TData> view = new ListOfOptionsSheet<TData>(model);
        await DisplaySheetAsync(view);
        // The result is read only after the display call has returned, and its type is nullable,
        // so callers must handle a null option.
        SheetOption<TData>? result = await view.TaskCompletionSource.Task;
        return result;
    }

    /// <summary>
    /// Darker version of selection list.
    /// </summary>
    public Task DisplayDarkSelectionSheetAsync(OneApp.Controls.ViewModels.Sheets.DarkSelectionSheetModel model)
    {
        // The display task is returned without async/await; like the other void-style methods, no
        // outcome from the sheet is awaited.
        DarkSelectionSheet view = new DarkSelectionSheet(model);
        return DisplaySheetAsync(view);
    }

    public async Task<bool?> DisplayBasicSelectionSheetAsync(BasicSelectionSheetModel model)
    {
        BasicSelectionSheet sheet = new BasicSelectionSheet(model);
        await DisplaySheetAsync(sheet);
        // Three possible outcomes: true, false or null; ShowMessageAsync and ShowPromptAsync
        // collapse null to false, while ShowPromptNullableAsync passes it through unchanged.
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task<string?> DisplayInputSheetAsync(InputSheetModel model)
    {
        InputSheet sheet = new InputSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task<bool> DisplayHeroContentSheetAsync(HeroContentSheetModel model)
    {
        HeroContentSheet sheet = new HeroContentSheet(model);
        await DisplaySheetAsync(sheet);
        // This sheet reports its outcome through OnCompletionTask rather than a
        // TaskCompletionSource, but it is awaited in the same order, after display.
        return await sheet.OnCompletionTask;
    }

    public async Task<bool> DisplayFlexibleSweetSpotExperienceSheetAsync(FlexibleSweetSpotExperienceSheetModel model)
    {
        FlexibleSweetSpotExperienceSheet sheet = new (model);
        await DisplaySheetAsync(sheet);
        // The flexible sweet spot sheet exposes CompletionTask; a changed property name on any
        // sheet type means changing the matching method here.
        return await sheet.CompletionTask;
    }

    public async Task DisplayExternalSpeakerSwitchExplanationAsync()
    {
        ExternalSpeakerSwitchExplanationSheet view = new ExternalSpeakerSwitchExplanationSheet();
        await DisplaySheetAsync(view);
    }

    public async Task<bool> DisplayNavigationSheetAsync(NavigationSheetModel model)
    {
        NavigationSheet sheet = new NavigationSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task DisplayNewProductSheetAsync(SetupReadyProduct productPair, bool imageOnly)
    {
        NewProductSheet sheet = new NewProductSheet(productPair, imageOnly);
        await DisplaySheetAsync(sheet);
    }

    public async Task<RadioActionCellViewModel?> DisplayHeroBaldwinStereoSheetAsync(PortableStereoPairSheetModel model)
    {
        PortableStereoPairSheet sheet = new PortableStereoPairSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }
    
    public async Task<OneApp.Controls.ViewModels.SelectableCells.SelectableCellViewModel?> DisplayHeroListSheetAsync(HeroListSheetModel model, Rect? originBounds = null)
    {
        HeroListSheet sheet = new HeroListSheet(model);
        // This is the only method that forwards an origin rectangle to the helper; every other
        // call leaves it null.
        await DisplaySheetAsync(sheet, originBounds);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task DisplayHeroAnimationListSheetAsync(HeroAnimationListSheetModel model)
    {
        HeroAnimationListSheet view = new HeroAnimationListSheet(model);
        await DisplaySheetAsync(view);
    }

    public async Task DisplayListSheetAsync(ListSheetModel model, bool isLongList = false)
    {
        // isLongList is handed to the sheet constructor as given; it has no effect on how this
        // class awaits the sheet.
        ListSheet sheet = new ListSheet(model, isLongList);
        await DisplaySheetAsync(sheet);
    }

    public async Task DisplayGroupedListSheetAsync(GroupedListSheetModel model)
    {
        GroupedListSheet view = new GroupedListSheet(model);
        await DisplaySheetAsync(view);
    }

    public async Task DisplayUpdatableListSheetAsync(UpdatableListSheetModel model)
    {
        UpdatableListSheet view = new UpdatableListSheet(model);
        await DisplaySheetAsync(view);
    }

    public async Task<string?> DisplaySelectListAsync(string title, List<string> options, string selectedOption, bool showRightImage, string? description = null, string? descriptionMeta = null, bool isLongList = false)
    {
        // The string overload seeds the model with the currently selected option and the
        // right-image flag, and the chosen string comes back through the sheet's Result.
        SelectSheetViewModel model = new SelectSheetViewModel(title, options, selectedOption, showRightImage, description, descriptionMeta);

        StringSelectListSheet sheet = new StringSelectListSheet(model, isLongList);
        await DisplaySheetAsync(sheet);
        return await sheet.Result;
    }

    public async Task DisplayRadioListSheetAsync(RadioListSheetModel model)
    {
        // This is the only method that checks its model, throwing ArgumentNullException before any
        // view is created or shown.
        ArgumentNullException.ThrowIfNull(model);
        RadioListSheet sheet = new RadioListSheet(model);
        await DisplaySheetAsync(sheet);
    }

    public async Task<CommandActionCellViewModel?> DisplaySelectListAsync(string title, List<CommandActionCellViewModel> options,
        string? description = null, string? descriptionMeta = null, bool isLongList = false)
    {
        // The chosen cell comes back as is, and ShowDialogMenuAsync relies on reading its
        // IdentificationObject to recover the original menu item.
        SelectSheetViewModel model = new SelectSheetViewModel(title, options, description, descriptionMeta);

        CommandSelectListSheet sheet = new CommandSelectListSheet(model, isLongList);
        await DisplaySheetAsync(sheet);
        return await sheet.Result;
    }

    public async Task<RadioActionCellViewModel?> DisplayRadioSelectListAsync(string title, RadioGroupViewModel group)
    {
        RadioSelectSheetViewModel model = new RadioSelectSheetViewModel(title, group);
        RadioSelectListSheet sheet = new RadioSelectListSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.Result;
    }

    public async Task<bool> DisplayMyProductsSheetAsync(MyProductsSheetViewModel model)
    {
        MyProductsSheet sheet = new MyProductsSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task<bool> DisplayMyProductsLocationsSheetAsync(MyProductsLocationsSheetViewModel model)
    {
        MyProductsLocationsSheet sheet = new MyProductsLocationsSheet(model);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task DisplayMultiroomSheet()
    {
        MultiroomSheet sheet = new MultiroomSheet();
        await DisplaySheetAsync(sheet);
    }
    
    public async Task DisplayCDChangerSheetAsync(CDChangerSheetModel model)
    {
        CDChangerSheet sheet = new CDChangerSheet(model);
        await DisplaySheetAsync(sheet);
    }

    public async Task DisplayMediaActionsSheetAsync(MediaActionsSheetModel model)
    {
        MediaActionsSheet sheet = new MediaActionsSheet(model);
        await DisplaySheetAsync(sheet);
    }

    public async Task DisplayMediaAssignFavoriteToSpeakerSheetAsync(AssignFavoriteToSpeakerSheetModel model)
    {
        AssignFavoriteToSpeakerSheet sheet = new AssignFavoriteToSpeakerSheet(model);
        await DisplaySheetAsync(sheet);
    }

    public async Task<SpeakerGroupMemberRole?> DisplaySpeakerRoleSheetAsync(SpeakerItem speaker, SpeakerGroupMemberRole role, ISheetManager sheetManager, List<SpeakerGroupMemberRole>? roles = null)
    {
        // The manager passed in is handed to the sheet unchanged alongside the speaker, current
        // role and optional role list; the selected role or null comes back through the
        // TaskCompletionSource.
        SpeakerRoleSheet sheet = new SpeakerRoleSheet(speaker, role, sheetManager, roles);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }

    public async Task<bool> DisplayWeChatSheetAsync(string title, List<ImageType> images, string description,
        string metaText, string buttonText, bool isEligibleForCompetition, IWeChatAuthenticationManager weChatAuthenticationManager)
    {
        // Every argument, including the authentication manager, goes straight into the view model;
        // the boolean outcome is read from the sheet's Result.
        WeChatSheetViewModel viewModel = new WeChatSheetViewModel(title, images, description, metaText, buttonText,
            isEligibleForCompetition, weChatAuthenticationManager);
        WeChatSheetView sheet = new WeChatSheetView(viewModel);
        await DisplaySheetAsync(sheet);
        return await sheet.Result;
    }

    public async Task<string?> DisplayAtmosphereFavouriteSheetAsync(AtmosphereFavouriteSheetViewModel viewModel)
    {
        AtmosphereFavouriteSheet sheet = new AtmosphereFavouriteSheet(viewModel);
        await DisplaySheetAsync(sheet);
        return await sheet.TaskCompletionSource.Task;
    }
    
    public async Task DisplayEditPortableStereoSheetAsync(EditPortableStereoPairSheetViewModel model)
    {
        EditPortableStereoPairSheet sheet = new EditPortableStereoPairSheet(model);
        await DisplaySheetAsync(sheet);
    }
    #endregion
    #region Legacy dialog delegations

    [Obsolete("Should use ISheetManager.DisplaySelectListAsync instead of this")]
    public void ShowDialogMenu(List<MenuItemInfo> menuItems, string? menuTitle = null)
    {
        // The menu task is started through BackgroundTask.RunNonBlocking, so this method returns
        // at once and the caller never receives the chosen item.
        BackgroundTask.RunNonBlocking(ShowDialogMenuAsync(menuItems, menuTitle));
    }

    [Obsolete("Should use ISheetManager.DisplaySelectListAsync instead of this")]
    public async Task<MenuItemInfo?> ShowDialogMenuAsync(List<MenuItemInfo> menuItems, string? title = null, Action? onShown = null)
    {
        // Each menu item becomes a cell whose Command wraps the item's Action only when one
        // exists, and the item itself is stored as the identification object so a selection can be
        // mapped back.
        List<CommandActionCellViewModel> cells = new List<CommandActionCellViewModel>();
        foreach (var menuItem in menuItems)
        {
            cells.Add(new CommandActionCellViewModel(menuItem.Name, menuItem.Action != null ? new Command(menuItem.Action) : null, identificationObject: menuItem));
        }

        // A dismissed sheet (null) or a cell whose identification object is not a MenuItemInfo
        // both skip this block and end in the null return.
        if ((await DisplaySelectListAsync(title, cells, isLongList: true))?.IdentificationObject is MenuItemInfo menuItem2)
        {
            // An item with children opens a nested menu instead of acting; for example, picking an
            // item named "Settings" with child items shows a second sheet titled "Settings", and
            // that sheet's outcome, possibly null, is what the caller receives.
            if (menuItem2.ChildItems != null)
            {
                // Recursion goes as deep as the ChildItems nesting; onShown is not forwarded to
                // nested menus.
                return await ShowDialogMenuAsync(menuItem2.ChildItems, menuItem2.Name);
            }

            // A leaf item's action runs only after its sheet has completed, and the item is
            // returned even when it has no action.
            menuItem2.Action?.Invoke();
            return menuItem2;
        }

        return null;
    }

    [Obsolete("Should use IDialogManager.DisplayNofiticationAsDialogAsync instead of this")]
    public async Task<bool> ShowMessageAsync(string message, string? title = null, string? positiveText = null)
    {
        // Only the negative button is set, here labelled with positiveText or the general cancel
        // text, so the sheet offers a single button; a null outcome becomes false.
        BasicSelectionSheetModel model = new BasicSelectionSheetModel
        {
            Title = title,
            BodyText = message,
            NegativeButtonText = positiveText ?? FeatureResources.GeneralCancel
        };

        return (await DisplayBasicSelectionSheetAsync(model)) ?? false;
    }

    [Obsolete("Should use IDialogManager.DisplayNofiticationAsDialogAsync instead of this")]
    public async Task<bool> ShowPromptAsync(string message, string? title = null, string? positiveText = null, string? negativeText = null, bool preferPositive = false, bool isDestructive = false)
    {
        // Collapsing null to false means a dismissed prompt looks the same to callers as pressing
        // the negative button.
        return (await ShowPromptNullableAsync(message, title, positiveText, negativeText, preferPositive, isDestructive)) ?? false;
    }

    [Obsolete("Should use IDialogManager.DisplayNofiticationAsDialogAsync instead of this")]
    public Task<bool?> ShowPromptNullableAsync(string message, string? title = null, string? positiveText = null, string? negativeText = null, bool preferPositive = false, bool isDestructive = false)
    {
        // Missing button labels default to the general okay and cancel resources; preferPositive
        // and isDestructive do not reach the model here.
        BasicSelectionSheetModel model = new BasicSelectionSheetModel
        {
            Title = title,
            BodyText = message,
            PositiveButtonText = positiveText ?? FeatureResources.GeneralOkay,
            NegativeButtonText = negativeText ?? FeatureResources.GeneralCancel
        };

        return DisplayBasicSelectionSheetAsync(model);
    }

    /// <summary>
    /// When a title is given it heads the sheet and the message becomes its description; without a
    /// title the message itself is the heading and no description is shown.
    /// </summary>
    public async Task<int> ShowMultiPromptAsync(string message, string[] positiveOptions, string? negativeText = null, string? title = null)
    {
        // The chosen option's index, or -1 when the sheet is dismissed without a choice.
        string? choice = await DisplaySelectListAsync(title ?? message, positiveOptions.ToList(), null, false, title != null ? message : null);
        // Array.IndexOf returns the first matching position, so with options ["A", "B"] picking
        // "B" gives 1, and duplicate labels always map to the first one.
        return choice == null ? -1 : Array.IndexOf(positiveOptions, choice);
    }

    public async Task<string?> ShowInputPromptAsync(string body, string title, string? positiveText = null, string? negativeText = null, bool positiveDefault = true)
    {
        // Missing button labels fall back to the general okay and cancel texts, as in the prompt
        // methods.
        InputSheetModel model = new InputSheetModel
        {
            Title = title,
            BodyText = body,
            PositiveButtonText = positiveText ?? FeatureResources.GeneralOkay,
            NegativeButtonText = negativeText ?? FeatureResources.GeneralCancel
        };

        // The entered text or null comes straight from the input sheet's TaskCompletionSource.
        return await DisplayInputSheetAsync(model);
    }
    
    public async Task DismissActiveSheetAsync()
    {
        // Dismissal goes to the same overlay sheet host that displays sheets, so pending result
        // tasks of the dismissed sheets depend on how those sheets complete.
        await OverlayView.Sheet.DismissSheetsAsync();
    }
    
    #endregion
    #region Private

    private async Task DisplaySheetAsync(SheetBase sheet, Rect? originCenterPoint = null)
    {
        // Every sheet in this class is shown through this one call, so any change to how sheets
        // are presented belongs here.
        await OverlayView.Sheet.DisplaySheetsAsync(sheet, originCenterPoint);
    }
    #endregion
}
