/*
 * Shows the product's Power Link outputs as checkbox cells, grouped into numbered left/right
 * pairs, and sends each toggle straight to the product. On view initialization the product is
 * taken from the setup conductor and the list is built. Each cell's ValueChanged is wired to the
 * toggle handler, and unwired again on unload. Checking a cell sets that output's type to "Other"
 * and unchecking removes its connection, so the Save button only advances the conductor.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product.Output;
using OneApp.Layouts.Archetypes;
using OneApp.Core.Models.Enums;
using OneApp.Logging;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Strings;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.PageModels.ConnectedSpeakers;

internal class ThirdPartySpeakersPageModel : ListArchetypeViewModel
{
    public const string JabberIdKey = "JabberIdKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ThirdPartySpeakersPageModel));

    private readonly IAppManagers _managers;
    private IProduct? _product;

    public ThirdPartySpeakersPageModel(IAppManagers managers)
    {
        _managers = managers;
        PageTitle = FeatureResources.PowerLinkThirdPartyAdd;
        ListArchetypeType = ListArchetypeTypesEnum.Checkbox;

        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, new Command(OnBack));
        FooterViewModel.IsStatic = true;
    }

    protected override bool LongTitleAllowed => true;

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Chevron;

    /// <summary>
    /// Bound to the footer Save button; nothing is written here because every checkbox change has
    /// already been sent to the product.
    /// </summary>
    public async void OnBack()
    {
        await SetupConductor.NextComponentAsync();
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;

        await SetupListAsync();
    }

    /// <summary>
    /// Walks every cell in every group and detaches the handler attached in AddViewModelToList, so
    /// cells stop calling into this page after unload.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        foreach (GroupObservableCollection<ActionCellBaseViewModel> group in GroupedList)
        {
            foreach (ActionCellBaseViewModel baseViewModel in group)
            {
                if (baseViewModel is CheckboxActionCellViewModel checkbox)
                {
                    checkbox.ValueChanged -= OnCheckboxValueChanged;
                }
            }
        }

        return base.OnDerivedUnloadAsync();
    }

    private async Task SetupListAsync()
    {
        // Without a product there is nothing to query, so the list is left as it was.
        if (_product == null)
        {
            _logger.Warn("Product is null, during setup.");
            return;
        }

        var list = new GroupListObservableCollection();

        List<OutputSpeaker> powerLinkSpeakers = (await _product.Output.GetConnectedSpeakersAsync()).Where(x => x.OutputType == OutputType.PowerLinkSpeaker).ToList();
        // Pairs are numbered from 1, and a speaker is only taken if its Id contains the current
        // number. With Ids ending "1l", "1r", "2l", "2r" in that order, the left of 1 opens group
        // "Power Link 1", its right joins that group and raises the number to 2, and the next pair
        // forms "Power Link 2". Ids that lack the current number, or end in neither "l" nor "r",
        // are skipped.
        int speakerNumber = 1;

        foreach (OutputSpeaker powerLinkSpeaker in powerLinkSpeakers)
        {
            if (powerLinkSpeaker.Id.Contains(speakerNumber.ToString()))
            {
                if (powerLinkSpeaker.Id.EndsWith("l"))
                {
                    var inner = new GroupedActionCellsViewModel($"Power Link {speakerNumber}", new List<ActionCellBaseViewModel>());

                    AddViewModelToList(FeatureResources.GenericLeft, powerLinkSpeaker, inner, list, true);
                }
                else if (powerLinkSpeaker.Id.EndsWith("r"))
                {
                    // A right cell joins the most recently opened group; if no left has opened one
                    // yet, the right is dropped and the number does not advance.
                    var innerCollection = list.LastOrDefault();

                    if (innerCollection != null)
                    {
                        AddViewModelToList(FeatureResources.GenericRight, powerLinkSpeaker, innerCollection, list, false);

                        // increment only after right has been added
                        speakerNumber++;
                    }
                }
            }
        }

        GroupedList = list;
    }

    private void AddViewModelToList(string name, OutputSpeaker powerLinkSpeaker, GroupObservableCollection<ActionCellBaseViewModel> innerList, GroupListObservableCollection list, bool addInnerList)
    {
        // Outputs with no type or with type "Other" stay editable, and any other type shows as
        // read-only. The box starts checked when a type is set, and the type is shown as the
        // subtitle.
        var actionCellViewModel = new CheckboxActionCellViewModel(name, false)
        {
            IsEnabled = powerLinkSpeaker.Type == null || powerLinkSpeaker.Type.Equals("Other"),
            Id = powerLinkSpeaker.Id,
            SubTitle = powerLinkSpeaker.Type,
            Value = !string.IsNullOrEmpty(powerLinkSpeaker.Type),
        };

        actionCellViewModel.ValueChanged += OnCheckboxValueChanged;
        innerList.Add(actionCellViewModel);

        // Only the left cell passes true, so each pair's group is added to the list once.
        if (addInnerList)
        {
            list.Add(innerList);
        }
    }

    private async void OnCheckboxValueChanged(object? sender, bool e)
    {
        if (sender is not CheckboxActionCellViewModel viewModel || _product == null)
        {
            return;
        }

        string? id = viewModel.Id;
        
        if (id != null)
        {
            viewModel.SubTitle = viewModel.Value ? "Other" : string.Empty;

            if (viewModel.Value)
            {
                await _product.Output.ModifySpeakerTypeAsync(id, "Other");
            }
            else
            {
                await _product.Output.RemoveConnectionAsync(id);
            }
        }
    }
}
