/*
 * Holds the data and loading state that ListArchetype binds to: four list properties, of which the
 * page binds only the one named by ListArchetypeType, plus IsLoading and LoadingText for its
 * loading overlay. Settable properties go through Set. The non-generic subclass fixes the cell
 * type to ActionCellBaseViewModel.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.Base;
using Microsoft.Maui.Controls;

namespace OneApp.Layouts.Archetypes
{
    public class ListArchetypeViewModel : ListArchetypeViewModel<ActionCellBaseViewModel> { }
    public class ListArchetypeViewModel<TActionCell> : ContentArchetypeBaseModel where TActionCell : OneApp.Core.Models.ViewModelBase
    {
        private ObservableCollection<TActionCell> _actionList = new();
        public ObservableCollection<TActionCell> ActionList
        {
            get => _actionList;
            set => Set(ref _actionList, value);
        }

        private GroupListObservableCollection<TActionCell> _groupedList = new();
        public GroupListObservableCollection<TActionCell> GroupedList
        {
            get => _groupedList;
            set => Set(ref _groupedList, value);
        }

        private RadioGroupViewModel _radioList = new("");
        public RadioGroupViewModel RadioList
        {
            get => _radioList;
            set => Set(ref _radioList, value);
        }

        private ObservableCollection<RadioGroupViewModel> _radiosGroupList = new();
        public ObservableCollection<RadioGroupViewModel> RadioGroupsList
        {
            get => _radiosGroupList;
            set => Set(ref _radiosGroupList, value);
        }

        private bool _isLoading = false;
        public bool IsLoading
        {
            get => _isLoading;
            set => Set(ref _isLoading, value);
        }
        private string _loadingText = string.Empty;
        public string LoadingText
        {
            get => _loadingText;
            set => Set(ref _loadingText, value);
        }

        /// <summary>
        /// Only subclasses can set this, and it must be set before the page is constructed, since
        /// the page reads it and IsGrouped there.
        /// </summary>
        public ListArchetypeTypesEnum ListArchetypeType { get; protected set; }
        /// <summary>
        /// True for the two list kinds made of groups, which the page uses to switch the collection
        /// view to grouped mode.
        /// </summary>
        public bool IsGrouped => ListArchetypeType == ListArchetypeTypesEnum.GroupedList ||
                                 ListArchetypeType == ListArchetypeTypesEnum.RadioGroupsList;
    }
}
