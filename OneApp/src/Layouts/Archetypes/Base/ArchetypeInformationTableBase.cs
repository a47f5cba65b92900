/*
 * Builds a page layout as a three-row grid: a word-wrapped body label of up to five lines, a
 * horizontal single-select strip of filter buttons, and a bordered table. The table has a
 * two-column header row above a collection view of content, header and separator cells. The
 * constructor builds every element, calls a hook where derived classes add their own, and then
 * assigns the grid as the page's Container. Derived classes supply filters through SetFilters.
 * While the view is loaded, selecting a filter marks only that filter as selected in the stored
 * list and runs its command with the filter itself as the argument.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.ViewModels.Common;
using OneApp.Views.Cells;

namespace OneApp.Layouts.Archetypes.Base
{
    public abstract class ArchetypeInformationTableBase : ImageContentArchetype
    {

        #region Variables
        private const string ReuseIdentifier = "ReuseIdentifier";
        private CollectionView _filterCollectionView;
        private List<TableFilterButtonCellViewModel> _filters;
        public CollectionView _informationTable;
        private Grid _container;
        private Border _border;
        private B22Label _headerLabelFirstColumn;
        private B22Label _headerLabelSecondColumn;
        private readonly Grid _rootStack;
        #endregion
        protected ArchetypeInformationTableBase(ImageContentArchetypeViewModel pageModel, bool isScrollable = true) : base(pageModel, isScrollable)
        {
            // _rootStack must exist before OnDerivedPrepareUIElements, because each initializer
            // adds its element to it. The derived hook runs inside this base constructor, so it
            // runs before any derived constructor body.
            _rootStack = new Grid();
            OnDerivedPrepareUIElements();
            Container = _rootStack;
        }

        #region Public Properties

        /// <summary>
        /// Both header properties read and write straight through to the labels, so they work only
        /// after the constructor has created those labels.
        /// </summary>
        public string HeaderFirstColumn
        {
            get => _headerLabelFirstColumn.Text;
            set => _headerLabelFirstColumn.Text = value;
        }

        public string HeaderSecondColumn
        {
            get => _headerLabelSecondColumn.Text;
            set => _headerLabelSecondColumn.Text = value;
        }

        protected Grid HeaderView { get; private set; }
        protected B11Label BodyLabel { get; private set; }
        #endregion

        #region UI Setup
        /// <summary>
        /// Order matters: InitializeContainer must create _container before the header and table
        /// are added to it, and SetupLayoutConstraints needs all five elements to exist before it
        /// can assign their rows.
        /// </summary>
        protected void OnDerivedPrepareUIElements()
        {
            InitializeBodyLabel();
            InitializeFilterCollectionView();
            InitializeContainer();
            InitializeHeaderView();
            InitializeInformationTable();
            SetupLayoutConstraints();
            OnArchetypeInformationTablePrepareUIElements();
        }

        protected override void OnViewLoading()
        {
            // The handler is attached on load and detached on unload, so filter selection is
            // handled only while the view is loaded; the subclass hook runs before the base
            // class's own loading logic.
            _filterCollectionView.SelectionChanged += CollectionSource_ItemSelectedEvent;
            OnArchetypeInformationTableLoading();
            base.OnViewLoading();
        }

        protected override void OnViewUnloading()
        {
            _filterCollectionView.SelectionChanged -= CollectionSource_ItemSelectedEvent;
            OnArchetypeInformationTableUnloading();
            base.OnViewUnloading();
        }

        #endregion

        #region Protected Virtual Methods
        protected virtual void OnArchetypeInformationTablePrepareUIElements()
        {

        }

        protected virtual void OnArchetypeInformationTableLoading()
        {

        }

        protected virtual void OnArchetypeInformationTableUnloading()
        {

        }
        #endregion


        #region Filters
        protected void SetFilters(List<TableFilterButtonCellViewModel> filters)
        {
            // The same list instance becomes the items source and the list the selection handler
            // walks, so the IsSelected updates reach the objects that are shown.
            _filters = filters;
            _filterCollectionView.ItemsSource = filters;
        }
        #endregion



        #region Private UI Initializers

        private void InitializeBodyLabel()
        {
            BodyLabel = new B11Label { Margin = SharedDimens.Spacing8, MaxLines = 5 };
            BodyLabel.LineBreakMode = LineBreakMode.WordWrap;
            _rootStack.Add(BodyLabel);
        }

        private void InitializeFilterCollectionView()
        {
            // Single selection mode means SelectionChanged reports at most one current item, which
            // the handler relies on when it takes the first one.
            _filterCollectionView = new CollectionView
            {
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    ItemSpacing = SharedDimens.Spacing8
                },
                SelectionMode = Microsoft.Maui.Controls.SelectionMode.Single,
                ItemTemplate = new DataTemplate(typeof(TableFilterButtonCellView)),
                HeightRequest = SharedDimens.Spacing32,
                Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8),
                VerticalOptions = LayoutOptions.Center
            };
            _rootStack.Add(_filterCollectionView);
        }

        private void InitializeContainer()
        {
            _container = new Grid { BackgroundColor = RalvinexColors.Transparent };
            // The border wraps _container with a one-unit SeaShell outline and square corners. The
            // border, not _container, goes into the root grid, so row placement is set on _border.
            _border = new Border
            {
                Stroke = RalvinexColors.SeaShell,
                StrokeThickness = 1,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 0 },
                BackgroundColor = RalvinexColors.Transparent,
                Content = _container,
                Margin = (Thickness)SharedDimens.Spacing4
            };

            _rootStack.Add(_border);
        }

        private void InitializeHeaderView()
        {
            // Two equal star columns split the header width in half, one for each header label
            // placed at columns 0 and 1.
            HeaderView = new Grid
            {
                BackgroundColor = RalvinexColors.SeaShell,
                HeightRequest = SharedDimens.Spacing28,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Shadow = null
            };

            _headerLabelFirstColumn = new B22Label
            {
                TextColor = RalvinexColors.RalvinexBlack,
                Margin = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing4,0, SharedDimens.Spacing4),
                VerticalOptions = LayoutOptions.Center
            };
            _headerLabelSecondColumn = new B22Label
            {
                TextColor = RalvinexColors.RalvinexBlack,
                Margin = new Thickness(0, SharedDimens.Spacing4, SharedDimens.Spacing8, SharedDimens.Spacing4),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };

            HeaderView.Add(_headerLabelFirstColumn, 0, 0);
            HeaderView.Add(_headerLabelSecondColumn, 1, 0);

            _container.Add(HeaderView);
        }

        private void InitializeInformationTable()
        {
            // TableCellTemplateSelector picks one of the three cell views for each item;
            // SelectionMode None means no row can be selected.
            _informationTable = new CollectionView
            {
                ItemTemplate = new TableCellTemplateSelector
                {
                    ContentTemplate = new DataTemplate(typeof(TableContentCellView)),
                    HeaderTemplate = new DataTemplate(typeof(TableHeaderCellView)),
                    SeparatorTemplate = new DataTemplate(typeof(TableSeparatorCellView))
                },
                SelectionMode = Microsoft.Maui.Controls.SelectionMode.None,
                Margin = new Thickness(0, SharedDimens.Spacing8, 0, SharedDimens.Spacing16)
            };
            _container.Add(_informationTable);
        }

        private void SetupLayoutConstraints()
        {
            // The body label and filter strip size to their content, and the bordered table takes
            // all remaining height. Clearing first leaves exactly these three rows.
            _rootStack.RowDefinitions.Clear();
            _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid.SetRow(BodyLabel, 0);
            Grid.SetRow(_filterCollectionView, 1);
            Grid.SetRow(_border, 2);


            // Inside the border, the header sizes to its content and the table fills the rest.
            _container.RowDefinitions.Clear();
            _container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid.SetRow(HeaderView, 0);
            Grid.SetRow(_informationTable, 1);
        }
        #endregion

        private void CollectionSource_ItemSelectedEvent(object sender, SelectionChangedEventArgs e)
        {
            // FirstOrDefault gives null when the selection is empty, and the as-cast gives null
            // for any item of another type; in both cases nothing is changed.
            var selectedFilter = e.CurrentSelection
                .FirstOrDefault() as TableFilterButtonCellViewModel;

            if (selectedFilter != null)
            {
      
                // Example: with filters A, B and C and B selected, A and C become false and B
                // alone becomes true. Each result is also written to the console.
                foreach (var filter in _filters)
                {
                    filter.IsSelected = filter == selectedFilter;
                    System.Console.WriteLine($"Filter {filter.Text} IsSelected: {filter.IsSelected}");
                }

                // The command, if present, gets the filter itself and runs after the flags are
                // updated, so it sees the new selection.
                selectedFilter.Command?.Execute(selectedFilter);
            }

        }
    }
}
