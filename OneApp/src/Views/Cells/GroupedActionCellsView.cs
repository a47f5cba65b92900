/*
 * Renders one group of action-cell view models as a vertical stack. Child 0 is a section header
 * bound to the group, then comes one cell view per item in collection order, then an optional
 * footer. Once OnLoad has subscribed to CollectionChanged, later edits to the collection are
 * mirrored here. Adds, removes and replaces touch only the affected children; any other change
 * rebuilds everything. OnLoad and Unload must be paired: a second OnLoad without an Unload
 * attaches the handler twice, so each change would be applied twice.
 */
using System.Collections.Specialized;
using OneApp.Controls.Common;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Text;
using OneApp.Core.Extensions;
using OneApp.Layouts.Archetypes.Elements;

namespace OneApp.Views.Cells
{
    public class GroupedActionCellsView<TValue> : StackLayout where TValue : ActionCellBaseViewModel
    {
        /// <summary>
        /// The group supplies the items, the header's BindingContext and the Footer text.
        /// </summary>
        private readonly GroupObservableCollection<TValue> _viewModel;

        public GroupedActionCellsView(GroupObservableCollection<TValue> viewModel)
        {
            _viewModel = viewModel;

            GenerateDesign();
        }

        public void OnLoad()
        {
            _viewModel.CollectionChanged += CollectionChanged;
        }

        public void Unload()
        {
            _viewModel.CollectionChanged -= CollectionChanged;
        }

        protected virtual void GenerateDesign()
        {
            Spacing = 0;
            Orientation = StackOrientation.Vertical;

            // CreateChildren is an iterator, so each cell view is created only as it is added
            // here.
            CreateChildren().ForEach(Children.Add);

            // The footer is added only when its text is non-empty. When present it is always last,
            // so the item cells always sit between the header and the footer.
            if (!string.IsNullOrEmpty(_viewModel.Footer))
            {
                Children.Add(new DescriptionView { Text = _viewModel.Footer });
            }
        }

        protected virtual IEnumerable<View> CreateChildren()
        {
            yield return CreateSectionHeaderView();

            foreach (var item in _viewModel)
            {
                yield return item.CreateActionCellView();
            }
        }

        protected virtual SectionHeaderView CreateSectionHeaderView()
        {
            return new SectionHeaderForArchetypeView
            {
                Margin = new Thickness(16, 4),
                BindingContext = _viewModel
            };
        }

        protected virtual void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    // Each child's BindingContext is compared by reference with the removed item.
                    // The header is bound to the group, so it never matches.
                    foreach (var item in e.OldItems)
                    {
                        Children.Remove(
                            Children.OfType<View>().FirstOrDefault(c => c.BindingContext == item)
                        );
                    }

                    break;

                case NotifyCollectionChangedAction.Add:
                    // The new index is offset by one to allow for the header at child 0.
                    var index = e.NewStartingIndex + 1;

                    // New cells go in at consecutive positions. For example, two items added at
                    // collection index 2 become children 3 and 4.
                    foreach (TValue newItem in e.NewItems.OfType<TValue>())
                    {
                        Children.Insert(index++, newItem.CreateActionCellView());
                    }

                    break;

                case NotifyCollectionChangedAction.Replace:
                    for (var i = 0; i < e.OldItems.Count; i++)
                    {
                        var oldItem = e.OldItems[i];
                        // The old cell's child index is reused so the new cell appears in the same
                        // place. If the old item has no cell, that pair is skipped.
                        var itemRow = Children.OfType<View>().ToList().FindIndex(c => c.BindingContext == oldItem);

                        if (itemRow >= 0)
                        {
                            Children.RemoveAt(itemRow);

                            // If the new item is not a TValue, the old cell is removed and nothing
                            // takes its place.
                            if (e.NewItems[i] is TValue item)
                            {
                                Children.Insert(itemRow, item.CreateActionCellView());
                            }
                        }
                    }

                    break;

                // Reset and Move, among other actions, lead to a full rebuild, which also
                // recreates the header and footer.
                default:
                    Children.Clear();
                    GenerateDesign();

                    break;
            }
        }
    }
}
