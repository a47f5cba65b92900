/*
 * Fills two selectable item lists for a grids showcase page: six grid items with the fifth
 * preselected, and five plain selectable items with the fourth preselected. Both lists are built
 * in the constructor.
 */
using System.Collections.Generic;
using OneApp.Controls.ViewModels.Common;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    public class FormsGridsViewModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// The empty initial list is replaced in the constructor. Both property setters assign the
        /// field directly rather than going through Set.
        /// </summary>
        private List<GridSelectableItemViewModel> _items = new List<GridSelectableItemViewModel>();
        public List<GridSelectableItemViewModel> Items
        {
            get => _items;
            set => _items = value;
        }
        List<SelectableItemViewModel> _items2 = new List<SelectableItemViewModel>();
        public List<SelectableItemViewModel> Items2
        {
            get => _items2;
            set => _items2 = value;
        }

        public FormsGridsViewModel()
        {
            PageTitle = "Grids";
            Items = new List<GridSelectableItemViewModel>
            {
                new GridSelectableItemViewModel("1", "Test1"),
                new GridSelectableItemViewModel("2", "Test2"),
                new GridSelectableItemViewModel("3", "Test3"),
                new GridSelectableItemViewModel("4", "Test4"),
                new GridSelectableItemViewModel("5", "Test5", isSelected: true),
                new GridSelectableItemViewModel("6", "Test6")
            };

            // The selected flag is passed explicitly for every item, and only item 4 passes true.
            Items2 = new List<SelectableItemViewModel>
            {
                new SelectableItemViewModel("1", "Hurdur 1", false),
                new SelectableItemViewModel("2", "Hurdur 2", false),
                new SelectableItemViewModel("3", "Hurdur 3", false),
                new SelectableItemViewModel("4", "Hurdur 4", true),
                new SelectableItemViewModel("5", "Hurdur 5", false)
            };
        }
    }
}
