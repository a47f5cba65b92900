/*
 * A media category cell holding a bindable list of inner items. The title, data type and an
 * optional content id or path go to the base class.
 */
using System.Collections.ObjectModel;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media.Cells;

    public class MediaCategoryListCellViewModel : MediaCategoryViewModelBase
    {
        private ObservableCollection<ICategoryInnerItem> _items = new ();

        /// <summary>
        /// When no content id or path is given, an empty string is passed to the base class.
        /// </summary>
        public MediaCategoryListCellViewModel(string title, MediaDataTypesEnum identificationObject, string contentIdOrPath = "")
            : base(title, identificationObject, contentIdOrPath)
        {
        }

        public ObservableCollection<ICategoryInnerItem> Items
        {
            get => _items;
            set => Set(ref _items, value);
        }
    }
