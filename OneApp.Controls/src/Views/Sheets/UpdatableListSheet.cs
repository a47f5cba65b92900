/*
 * Shows a model-driven list sheet made of an optional description, a collection view over the
 * model's items and optional bottom buttons, stacked in that order. While the sheet is open it
 * listens to the model's OnShouldClose event, so the model can make it dismiss itself. The
 * subscription is made in Opened and removed in Closed.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Utilities.Threading;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Text;

namespace OneApp.Controls.Views.Sheets
{
    public class UpdatableListSheet : TitleSwipeSheetBase
    {
        private readonly UpdatableListSheetModel _model;

        private readonly StackLayout _mainLayout = new();
        private readonly CollectionView _collectionView = new();

        public UpdatableListSheet(UpdatableListSheetModel model)
        {
            _model = model;
            Title = model.Title;
            PrepareUI();

            if (TitleLabel is not null)
            {
                // Long titles are truncated at their end.
                TitleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            }
        }

        public override void Closed(bool isCancelled)
        {
            _model.OnShouldClose -= OnShouldCloseFromViewModel;
        }

        public override void Opened()
        {
            _model.OnShouldClose += OnShouldCloseFromViewModel;
        }

        /// <summary>
        /// The event handler is synchronous, so the dismissal task is started without being
        /// awaited.
        /// </summary>
        private void OnShouldCloseFromViewModel(object? sender, EventArgs _)
        {
            BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync());
        }

        private void PrepareUI()
        {
            Content = _mainLayout;
            AddDescriptionIfExpected();
            GenerateCells();
            SetBottomButtonsIfExpected();
        }

        private void AddDescriptionIfExpected()
        {
            // The description is added if any of the three texts is present. The plain texts count
            // as absent when null or empty, the formatted one only when null.
            if (!string.IsNullOrEmpty(_model.Description) ||
                !string.IsNullOrEmpty(_model.MetaDescription) ||
                _model.FormattedMetaDescription != null)
            {
                var descriptionView = new BodyTextView
                {
                    Text = _model.Description,
                    MetaText = _model.MetaDescription,
                    MetaSpanText = _model.FormattedMetaDescription
                };
                _mainLayout.Children.Add(descriptionView);
            }
        }

        private void GenerateCells()
        {
            _collectionView.ItemTemplate = new ActionCellDataTemplateSelector();
            _collectionView.ItemsSource = _model.Items;

            // With KeepScrollOffset, the list keeps its current scroll offset when the items
            // change. Otherwise the CollectionView default applies.
            if (_model.KeepScrollOffset)
            {
                _collectionView.ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepScrollOffset;
            }

            _mainLayout.Children.Add(_collectionView);
        }

        private void SetBottomButtonsIfExpected()
        {
            if (_model.ButtonsContainerViewModel is not null)
            {
                // The container's command only dismisses the sheet. Its buttons are bound to the
                // model's buttons view model.
                var buttonContainerView = new ListSheetButtonContainer(new RelayCommand(async () =>
                {
                    await RequestDismissFromSheetAsync();
                }));
                buttonContainerView.SetBindingsForContainer(_model.ButtonsContainerViewModel);
                _mainLayout.Children.Add(buttonContainerView);
            }
        }
    }
}
