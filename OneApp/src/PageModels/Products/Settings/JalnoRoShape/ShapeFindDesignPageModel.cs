/*
 * Collects a design token from a masked entry field and stores it in the setup conductor's
 * parameters, with dashes removed and upper-cased, then advances to the next component. The Next
 * button is guarded by HasDesignToken. A ValueChanged subscription, added on load and removed on
 * unload, re-evaluates that guard as the user types.
 */
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.ProductSetup;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Products.Settings.JalnoRoShape;

public class ShapeFindDesignPageModel : FixedArchetypeModel
{
    #region Members

    /// <inheritdoc/>
    public override BackButtonTypesEnum BackButtonType =>
        SetupConductor is { Parameters.StartType: SetupStartType.Normal } ?
            BackButtonTypesEnum.Previous :
            BackButtonTypesEnum.Close;

    private FormFieldViewModel _designIDEntry;

    #endregion

    #region Constructor
    public ShapeFindDesignPageModel()
    {
        PageTitle = FeatureResources.ShapeFindDesignHeader;
        LoadDesignFromTokenCommand = new GuardedRelayCommand(LoadDesignFromToken, HasDesignToken);
        // The mask shows input as six dash-separated groups of three characters, and the keyboard
        // capitalizes each character.
        var usernameEntry = new EntryInputViewModel
        {
            KeyboardFlag = Microsoft.Maui.Keyboard.Create(Microsoft.Maui.KeyboardFlags.CapitalizeCharacter),
            Placeholder = FeatureResources.ShapeFindDesignPlaceholderText,
            MaskFormat = "XXX-XXX-XXX-XXX-XXX-XXX"
        };

        _designIDEntry = new FormFieldViewModel(usernameEntry)
        {
            Title = FeatureResources.ShapeFindDesignInputLabel
        };

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, LoadDesignFromTokenCommand);
    }
    #endregion
    #region Properties

    public GuardedRelayCommand LoadDesignFromTokenCommand { get; }

    public FormFieldViewModel DesignIDEntry => _designIDEntry;

    #endregion

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribed on load so that typing updates the Next button's enabled state.
        _designIDEntry.ActionViewModel.ValueChanged += DesignValueChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // Unsubscribing on unload keeps the entry from holding a handler on a page that is off
        // screen.
        _designIDEntry.ActionViewModel.ValueChanged -= DesignValueChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void DesignValueChanged(object? sender, InputEventArgs e)
    {
        // Makes the command query HasDesignToken again after every edit.
        LoadDesignFromTokenCommand.RaiseCanExecuteChanged();
    }

    private bool HasDesignToken()
    {
        // A null or empty value keeps Next disabled.
        return !string.IsNullOrEmpty(_designIDEntry.ActionViewModel.Value);
    }


    private void LoadDesignFromToken()
    {

        // The dashes added by the mask are stripped and the token is upper-cased; for example,
        // "abc-def-ghi" is stored as "ABCDEFGHI".
        SetupConductor!.Parameters.JalnoRoShapeInfo.DesignToken = _designIDEntry.ActionViewModel.Value.Replace("-", string.Empty).ToUpper();
        _ = SetupConductor.NextComponentAsync();
    }
}
