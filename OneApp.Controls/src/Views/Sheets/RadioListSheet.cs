/*
 * Shows a radio list in a CollectionView that fills the remaining sheet height, with an optional
 * description header and an optional button footer. CloseOnSelect chooses one of two ways to
 * close. Either the sheet dismisses on a radio selection change, or it dismisses when the model
 * raises OnShouldClose.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Text;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Helpers;

namespace OneApp.Controls.Views.Sheets
{
    public class RadioListSheet : TitleSwipeSheetBase
    {
        private readonly RadioListSheetModel _model;
        private readonly CollectionView _collectionView = new();
        private ListSheetButtonContainer? _buttonsContainer;

        public RadioListSheet(RadioListSheetModel model)
        {
            // Goes through SheetBase.Title, which ignores empty values and changes nothing while
            // no title label exists.
            Title = model.Title;
            _model = model;
            PrepareUIElements();
            SetContentRowToStar();
        }

        public override void Closed(bool isCancelled)
        {
            // Unsubscribes the same handler that Opened attached, chosen again from RadioGroup and
            // CloseOnSelect. If either changes while the sheet is open, the first handler stays
            // attached.
            if (_model.RadioGroup != null) {
                if (_model.CloseOnSelect)
                {
                    _model.RadioGroup.RadioSelectionHasChanged -= OnRadioSelectionChanged;
                }
                else
                {
                    _model.OnShouldClose -= OnShouldCloseFromViewModel;
                }
            }
        }

        public override void Opened()
        {
            // With no radio group, neither handler is attached, so the model's OnShouldClose is
            // not listened to either.
            if (_model.RadioGroup != null) {
                if (_model.CloseOnSelect)
                {
                    _model.RadioGroup.RadioSelectionHasChanged += OnRadioSelectionChanged;
                }
                else
                {
                    _model.OnShouldClose += OnShouldCloseFromViewModel;
                }
            }
        }

        private async void OnShouldCloseFromViewModel(object? sender, EventArgs e)
        {
            await RequestDismissFromSheetAsync();
        }

        private async void OnRadioSelectionChanged(object? sender, string e)
        {
            if (_model.DelayCloseOnSelectToSeeChange)
            {
                // A 400 ms pause lets the new selection be seen before the sheet is dismissed.
                await Task.Delay(400);
            }

            await RequestDismissFromSheetAsync();
        }

        private void PrepareUIElements()
        {
            _collectionView.ItemTemplate = new ActionCellDataTemplateSelector();
            _collectionView.ItemsSource = _model.RadioGroup;
            Content = _collectionView;
            AddDescriptionIfExpected();
            SetBottomButtonsIfExpected();
        }

        private void AddDescriptionIfExpected()
        {
            // Shown when either text is non-empty; both texts are set even if one of them is
            // empty.
            if (!string.IsNullOrEmpty(_model.Description) || !string.IsNullOrEmpty(_model.MetaDescription))
            {
                BodyTextView descriptionLabel = new BodyTextView()
                {
                    Text = _model.Description,
                    MetaText = _model.MetaDescription
                };
                _collectionView.Header = descriptionLabel;
            }
        }

        private void SetBottomButtonsIfExpected()
        {

            // The null check on _buttonsContainer keeps a second call from building another
            // footer.
            if (_model.ButtonsContainerViewModel != null && _buttonsContainer == null)
            {
                // The command given to the container dismisses the sheet.
                _buttonsContainer = new ListSheetButtonContainer(new RelayCommand(async () => await RequestDismissFromSheetAsync()));
                _buttonsContainer.SetBindingsForContainer(_model.ButtonsContainerViewModel);
                _collectionView.Footer = _buttonsContainer;
            }
        }
    }
}
