/*
 * Setup step that lets the user pick which speaker direction the product uses. The speaker items
 * passed in through the setup conductor become radio cells. Selection changes are copied back onto
 * those items, which enables Next once one is selected. Next maps the checked cell's direction to
 * an EnabledSpeakers value and passes it to the next setup component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.JalnoroEdge;

public class EdgeDirectionalSoundViewModel : ListArchetypeViewModel
{
    private RadioGroupViewModel? _radioGroupViewModel;
    /// <summary>
    /// Items shown in the group. Their IsSelected flags hold the current choice and drive
    /// CanGoToNext.
    /// </summary>
    private List<SoundDirectionItem>? _speakerPositionItems;
    private RelayCommand _command;

    public string BodyLabel { get; } = FeatureResources.EdgeSetupDirectionalSoundBody;

    public EdgeDirectionalSoundViewModel()
    {
        PageTitle = FeatureResources.PageTitleEdgeDirectionalSound;
        ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.CheckBoxGroup;
        FooterViewModel.IsStatic = true;
        _command = new RelayCommand(Next, CanGoToNext);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, _command);
    }

    public RadioGroupViewModel? RadioGroupViewModel
    {
        get => _radioGroupViewModel;
        private set
        {
            Set(ref _radioGroupViewModel, value);
        }
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        RadioGroupViewModel = new RadioGroupViewModel(string.Empty, null, null);
        // Missing parameters give an empty list, so no cells show and Next stays disabled.
        _speakerPositionItems = SetupConductor.Parameters?.EnabledSpeakers ?? new List<SoundDirectionItem>();

        foreach (var item in _speakerPositionItems)
        {
            if (item is not null)
            {
                // Each cell is keyed by the direction's name, which RadioGroup_ValueChanged
                // matches against. It also carries the direction itself as ItemData for Next.
                this.RadioGroupViewModel.Add(new RadioActionCellViewModel(item.DirectionType.ToString(), item.Name, item.IsSelected)
                {
                    ItemData = item.DirectionType
                });
            }
        }

        // Enables Next up front when an item arrives already selected.
        FooterViewModel.Primary.IsEnabled = _speakerPositionItems.Any(x => x.IsSelected);
        RadioList = RadioGroupViewModel;
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        if (RadioGroupViewModel is not null)
        {
            // Subscribed on load and removed on unload, so selection changes are tracked only
            // while the page is shown.
            RadioGroupViewModel.RadioSelectionHasChanged += RadioGroup_ValueChanged;
        }

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (RadioGroupViewModel is not null)
        {
            RadioGroupViewModel.RadioSelectionHasChanged -= RadioGroup_ValueChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    private void RadioGroup_ValueChanged(object? sender, string e)
    {
        // Every item is cleared first so at most one stays selected. A key that matches no item
        // leaves none selected and does not refresh the command.
        _speakerPositionItems?.ForEach(x =>
        {
            x.IsSelected = false;
        });
        var selectedItem = _speakerPositionItems?.FirstOrDefault(x => x.DirectionType.ToString().Equals(e));
        if (selectedItem is not null)
        {
            selectedItem.IsSelected = true;
            _command.NotifyCanExecuteChanged();
        }
    }

    private bool CanGoToNext() => _speakerPositionItems?.Any(x => x.IsSelected) == true;

    private async void Next()
    {
        // Takes the first checked cell. Its ItemData is the direction stored when the cell was
        // built.
        var selected = RadioGroupViewModel?.First(x => x.Value);
        SoundDirectionParameter parameters = TaskParams.CreateSoundDirectionParameter();
        parameters.SoundDirection = GetDirection((EdgeSoundDirectionType?)selected?.ItemData);

        await SetupConductor.NextComponentAsync(parameters);
    }

    private EnabledSpeakers GetDirection(EdgeSoundDirectionType? directionType)
    {
        // All maps to Both, and a null or any other direction also falls back to Both.
        return directionType switch
        {
            EdgeSoundDirectionType.All => EnabledSpeakers.Both,
            EdgeSoundDirectionType.Left => EnabledSpeakers.Left,
            EdgeSoundDirectionType.Right => EnabledSpeakers.Right,
            _ => EnabledSpeakers.Both
        };
    }
}
