/*
 * A demo view model that fills one of four list shapes when its view initializes: a flat list of
 * action cells, two grouped sections, one radio group, or ten radio groups. The shape is read from
 * the navigation parameters, and the matching builder assigns a freshly built collection to an
 * inherited list property. The builders replace their list rather than append to it. So the
 * footer's hero button and the grouped cells' commands can rerun them, which just rebuilds the
 * same content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Controls.ViewModels.ListItems;
using System.Text.Json;
using System.Threading.Tasks;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

public class ListArchetypeExampleViewModel : ListArchetypeViewModel
{
    /// <summary>
    /// The new modifier hides the inherited member of the same name, so references through this
    /// type read this value.
    /// </summary>
    public new const string ListArchetypeTypeParameterKey = "ListArchetypeTypeParameterKey";
    public BodyTextViewModel BodyTextVM { get; set; } = new BodyTextViewModel();

    public ListArchetypeExampleViewModel()
    {
        PageTitle = "Action Cell";
        BodyTextVM.Text = "Archetype that can contain action cells in a collection view.";
        BodyTextVM.MetaText = "If anything else than Action cells and Section headers are needed, use a “Content” instead.";
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The hero button always calls SetList, so pressing it assigns ActionList even when
        // another list type was chosen.
        FooterViewModel.UseHeroButton("Hero test", new RelayCommand(SetList));
        FooterViewModel.IsStatic = true;

        // The indexer throws if the key is missing, and the stored value must be JSON that the
        // serializer can read as a ListArchetypeTypesEnum.
        ListArchetypeType = JsonSerializer.Deserialize<ListArchetypeTypesEnum>(
            parameters[ListArchetypeTypeParameterKey]);

        // A value that matches none of the four cases sets no list, and the base initialization
        // still runs.
        switch (ListArchetypeType)
        {
            case ListArchetypeTypesEnum.Simple:
                SetList();
                break;

            case ListArchetypeTypesEnum.Grouped:
                SetGroupedList();
                break;

            case ListArchetypeTypesEnum.Radio:
                SetRadioList();
                break;
            
            case ListArchetypeTypesEnum.GroupedRadio:
                SetGroupedRadioList();
                break;
        }
        
        // The base call comes last, so it runs with the chosen collection already assigned.
        return base.OnViewInitializedAsync(parameters);
    }


    private void SetList()
    {
        // Twelve cells: the same six titles twice. Each passes null in the position where the
        // grouped cells pass a command.
        var newActionList = new ObservableCollection<ActionCellBaseViewModel>(){
            new CommandActionCellViewModel("Setup overview", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Guides & FAQ\nText", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Access control", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Call us", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Send us a message", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Send logs\nText", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Setup overview", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Guides & FAQ\nText", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Access control", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Call us", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Send us a message", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
            new CommandActionCellViewModel("Send logs\nText", null, ImageType.ShrinkIn, null, null, null, false, null, null, null, true),
        };

        ActionList = newActionList;
    }

    private void SetGroupedList()
    {
        // Every cell's command calls this method again, which replaces GroupedList with a new,
        // identical set of sections.
        var newGroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>();

        // The first section is built with a SectionFooterViewModel and the second without one, so
        // both group constructors are used.
        var section1 = new GroupObservableCollection<ActionCellBaseViewModel, SectionFooterViewModel>("General", new SectionFooterViewModel("This is a footer text"))
        {
            new CommandActionCellViewModel("Setup overview\nText",
                new RelayCommand(SetGroupedList),
                ImageType.ShrinkIn,
                null, null, null, false,null,null, null, true),
            new CommandActionCellViewModel("Guides & FAQ\nText", new RelayCommand(SetGroupedList), ImageType.ShrinkIn, null, null, null, false,null,null, null, true),
            new CommandActionCellViewModel("Access control\nText", new RelayCommand(SetGroupedList), ImageType.ShrinkIn, null, null, null, false,null,null, null, true),
        };

        newGroupedList.Add(section1);

        var section2 = new GroupObservableCollection<ActionCellBaseViewModel>("Contact support")
        {
            new CommandActionCellViewModel("Call us\nText", new RelayCommand(SetGroupedList), ImageType.ShrinkIn, null, null, null, false,null,null, null, true),
            new CommandActionCellViewModel("Send us a message\nText", new RelayCommand(SetGroupedList), ImageType.ShrinkIn, null, null, null, false,null,null, null, true),
            new CommandActionCellViewModel("Send logs\nText", new RelayCommand(SetGroupedList), ImageType.ShrinkIn, null, null, null, false,null,null, null, true),
        };

        newGroupedList.Add(section2);

        GroupedList = newGroupedList;
    }

    private void SetRadioList()
    {
        var newRadioList = new RadioGroupViewModel("Simple radio group", null, null);
        // Builds 30 items, numbered 0 through 29. The loop index supplies both the first and the
        // last argument, so item 5 is created with "5", "Item 5" and 5.
        for (int i = 0; i < 30; i++)
        {
            var item = new RadioActionCellViewModel($"{i}", $"Item {i}", false, i);
            newRadioList.Add(item);
        }

        RadioList = newRadioList;
    }

    private void SetGroupedRadioList()
    {
        var newGroupRadioList = new ObservableCollection<RadioGroupViewModel>();
        // Ten groups of three give 30 items. Because the inner index restarts in each group, the
        // values "0" to "2" repeat across groups and are unique only within one group.
        for (int i = 0; i < 10; i++)
        {
            var group = new RadioGroupViewModel($"Group {i}", null, null);
            for (int j = 0; j < 3; j++)
            {
                var item = new RadioActionCellViewModel($"{j}", $"Item {j}", false, j);
                group.Add(item);
            }
            
            newGroupRadioList.Add(group);
        }

        RadioGroupsList = newGroupRadioList;
    }
}
