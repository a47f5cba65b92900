/*
 * Lets the user choose which of two linked speakers, left or right, leads a stereo pair, then
 * records the choice in the setup parameters and moves setup forward. The constructor builds a
 * two-cell radio group whose cells carry the left and right products taken from the setup
 * parameters. The Next button is bound to a command that is enabled only while a cell is checked.
 * A selection-changed handler, attached on load and detached on unload, re-checks that command. On
 * save, the checked cell's product becomes primary and the other cell's product becomes secondary.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public class StereoPairMozartSelectPrimaryViewModel : FixedArchetypeModel
{
    public StereoPairMozartSelectPrimaryViewModel()
    {
        PageTitle = Strings.FeatureResources.StereoPairMozartLeadSpeakerTitle;

        InitializeRadioGroup();

        SaveOptionCommand = new RelayCommand(SaveOption, CanSave);

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(Strings.FeatureResources.GeneralNext,
            SaveOptionCommand);
    }

    public RadioGroupViewModel RadioGroup { get; private set; }

    /// <summary>
    /// Cell ids only; the left cell is added first, so InitializeRadioGroup reads it at index 0 and
    /// the right cell at index 1.
    /// </summary>
    private readonly string leftSpeakerCellId = "1";

    private readonly string rightSpeakerCellId = "2";

    public RelayCommand SaveOptionCommand { get; }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;

    public string PrimarySpeakerExplanationText => Strings.FeatureResources.StereoPairMozartLeadSpeakerExplanation;

    public string PrimarySpeakerAdditionalExplanationText => Strings.FeatureResources.StereoPairMozartLeadSpeakerAdditionalExplanation;

    protected override Task OnDerivedLoadAsync()
    {
        // Without this subscription, CanSave would not be re-checked after the user taps a cell,
        // and Next would stay disabled.
        RadioGroup.RadioSelectionHasChanged += OnRadioGroupSelectionChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        RadioGroup.RadioSelectionHasChanged -= OnRadioGroupSelectionChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void InitializeRadioGroup()
    {
        RadioGroup = new RadioGroupViewModel(string.Empty)
        {
            new RadioActionCellViewModel(leftSpeakerCellId, Strings.FeatureResources.StereoPairMozartSpeakersLeftTitle),
            new RadioActionCellViewModel(rightSpeakerCellId, Strings.FeatureResources.StereoPairMozartSpeakersRightTitle)
        };

        // If Parameters or its pair group is null, both cells get null ItemData, so
        // SetPrimarySpeakerAsync later finds no products and does nothing.
        var parameters = SetupConductor.Parameters?.SpeakerLinkPairGroup;

        var leftSpeakerCell = RadioGroup[0];
        var rightSpeakerCell = RadioGroup[1];

        if (leftSpeakerCell != null && rightSpeakerCell != null)
        {
            leftSpeakerCell.ItemData = parameters?.LeftSpeaker;
            rightSpeakerCell.ItemData = parameters?.RightSpeaker;
        }
    }

    private void OnRadioGroupSelectionChanged(object sender, string e)
    {
        SaveOptionCommand.NotifyCanExecuteChanged();
    }

    private void SaveOption()
    {
        // The checked cell, or null if none is checked; the command's CanSave normally prevents
        // the null case.
        var option = RadioGroup.FirstOrDefault(item => item.Value);
        SetPrimarySpeakerAsync(option);
    }

    private async void SetPrimarySpeakerAsync(RadioActionCellViewModel? option)
    {
        // With two cells and one checked, the first unchecked cell is the other speaker. For
        // example, if Right is checked, this returns the Left cell.
        var nonSelectedCell = RadioGroup.FirstOrDefault(x => !x.Value);
        var selectedProduct = option?.ItemData as SpeakerLinkProduct;
        var nonSelectedProduct = nonSelectedCell?.ItemData as SpeakerLinkProduct;
        
        if (SetupConductor.Parameters is not null && selectedProduct is not null && nonSelectedProduct is not null)
        {
            // New products are built instead of changing the existing ones. The chosen speaker
            // keeps its channel but takes the Primary role; the other speaker keeps its channel,
            // becomes Secondary and stores the primary's serial.
            var primarySpeakerProductCopy = new SpeakerLinkProduct(
                selectedProduct.Product,
                new SpeakerLinkPairRole(
                    SpeakerLinkRole.Primary,
                    selectedProduct.SpeakerLinkRole.Channel
                )
            );

            var linkedSpeakerProductCopy = new SpeakerLinkProduct(
                nonSelectedProduct.Product,
                new SpeakerLinkPairRole(
                    SpeakerLinkRole.Secondary,
                    nonSelectedProduct.SpeakerLinkRole.Channel,
                    selectedProduct.Product.ProductInfo.Serial
                )
            );
            
            SetupConductor.Parameters.SpeakerLinkPairGroup = TaskParams.CreateSpeakerLinkPairGroupParameter(primarySpeakerProductCopy, linkedSpeakerProductCopy);
            // Setup advances only when parameters and both products are present; otherwise the
            // page stays as it is.
            await SetupConductor.NextComponentAsync();
        }
    }

    private bool CanSave()
    {
        return RadioGroup.Any(x => x.Value);
    }
}
