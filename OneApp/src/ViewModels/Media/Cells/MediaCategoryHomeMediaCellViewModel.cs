/*
 * A home media category cell with a list of items and a "not reachable" label. The label is
 * visible exactly when the category is not reachable. The constructor sets the starting state, and
 * the IsReachable setter updates the label on each real change.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;

namespace OneApp.ViewModels.Media.Cells;

    public class MediaCategoryHomeMediaCellViewModel : MediaCategoryViewModelBase
    {
        private bool _isReachable;
        private ObservableCollection<MediaHomeMediaCellViewModel> _items = new();

        public MediaCategoryHomeMediaCellViewModel(string id, string title, bool isReachable)
            : base(title, MediaDataTypesEnum.HomeMedia)
        {
            Id = id;
            _isReachable = isReachable;
            // The label text is fixed. Only its visibility changes later.
            NotReachableLabelVM = new LabelViewModel(true)
            {
                Text = FeatureResources.DLNANotReachable,
            };

            SetNotReachableLabelVisible(NotReachableLabelVM, isReachable);
        }

        public LabelViewModel NotReachableLabelVM { get; }

        public ObservableCollection<MediaHomeMediaCellViewModel> Items
        {
            get => _items;
            set => Set(ref _items, value);
        }

        public bool IsReachable
        {
            get => _isReachable;
            set
            {
                // The label is only updated when Set reports that the value actually changed.
                if (Set(ref _isReachable, value))
                {
                    SetNotReachableLabelVisible(NotReachableLabelVM, IsReachable);
                }
            }
        }

        private void SetNotReachableLabelVisible(LabelViewModel labelVM, bool isReachable)
        {
            // Visibility is the inverse of reachability. For example, IsReachable set to false
            // makes the label visible.
            labelVM.IsVisible = !isReachable;
        }
    }
