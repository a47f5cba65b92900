/*
 * Builds a vertical sheet of product image, title, optional description, a radio list and a
 * disabled Continue button, and returns the checked radio item through TaskCompletionSource. The
 * button is enabled by the radio group's selection-changed event, which is subscribed in Opened
 * and unsubscribed in Closed. Continue completes the task with the first checked item before
 * starting dismissal. Any close that finds the task still pending completes it with null.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace OneApp.Controls.Views.Sheets
{
    public class PortableStereoPairSheet : HeroSheetBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("PortableStereoPairSheet");
        private readonly PortableStereoPairSheetModel _model;
        private HeroButton _heroButton = new HeroButton();
        private AppStackLayout _contentStack = new AppStackLayout(StackOrientation.Vertical);

        /// <summary>
        /// RunContinuationsAsynchronously keeps the awaiting caller from resuming inside
        /// ContinueWithStereoPairing or Closed.
        /// </summary>
        public TaskCompletionSource<RadioActionCellViewModel?> TaskCompletionSource { get; } = new TaskCompletionSource<RadioActionCellViewModel?>(TaskCreationOptions.RunContinuationsAsynchronously);

        public PortableStereoPairSheet(PortableStereoPairSheetModel model)
        {
            _model = model;
            PrepareUIElements();
        }

        public override void Closed(bool isCancelled)
        {
            try
            {
                _model.RadioGroupVM.RadioSelectionHasChanged -= RadioSelectionChanged;

                // After Continue the task is already complete, so a later close leaves the chosen
                // item in place; TrySetResult does nothing here even when isCancelled is true.
                if (isCancelled || !TaskCompletionSource.Task.IsCompleted)
                {
                    TaskCompletionSource.TrySetResult(null);
                }
            } catch (Exception ex)
            {
                _logger.Error(ex, "Error occurred while closing BaldwinStereoPairSheet");
                // Pending callers observe the failure; if a result was already set, this call
                // changes nothing.
                TaskCompletionSource.TrySetException(ex);
            }
        }

        public override void Opened()
        {
            _model.RadioGroupVM.RadioSelectionHasChanged += RadioSelectionChanged;

        }

        /// <summary>
        /// The call order sets the visual order in _contentStack: image, title, description, cells,
        /// then button.
        /// </summary>
        private void PrepareUIElements()
        {
            Content = _contentStack;
            SetImage();
            SetTitle();
            AddDescription();
            GenerateCells();
            SetButtons();
        }

        private void SetImage()
        {
            CustomImage customImage = new CustomImage()
            {
                ProductInfo = _model.MainProductInfo,
                Margin = new Thickness(0, 0, 0, SharedDimens.Spacing20),
                HeightRequest = 60,
                WidthRequest = 60
            };
            _contentStack.Add(customImage);
        }

        private void SetButtons()
        {
            _heroButton.Text = FeatureResources.GeneralContinue;
            _heroButton.Command = new RelayCommand(ContinueWithStereoPairing);
            _heroButton.Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing32, SharedDimens.Spacing16, SharedDimens.Spacing16);
            // Starts disabled, so Continue cannot be pressed before any radio selection change.
            _heroButton.IsEnabled = false;
            _contentStack.Add(_heroButton);
        }

        private void SetTitle()
        {
            H4Label title = new H4Label()
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Text = _model.Title
            };
            _contentStack.Add(title);
        }

        private void AddDescription()
        {
            if (!string.IsNullOrEmpty(_model.Description))
            {
                BodyTextView descriptionLabel = new BodyTextView()
                {
                    HorizontalOptions = LayoutOptions.Center
                };
                
                descriptionLabel.Text = _model.Description;
                _contentStack.Add(descriptionLabel);
            }

        }

        private void GenerateCells()
        {
            // Prepare stack layout
            StackLayout stackLayout = new StackLayout();
            // The radio group itself is the item source, and the selector picks a template for
            // each item.
            BindableLayout.SetItemsSource(stackLayout, _model.RadioGroupVM);
            BindableLayout.SetItemTemplateSelector(stackLayout, new ActionCellDataTemplateSelector());           
            _contentStack.Add(stackLayout);
        }

        private void ContinueWithStereoPairing()
        {
            try
            {
                // Items whose Value is true count as checked; if none is checked, the result is
                // null.
                var selectedView = _model.RadioGroupVM.FirstOrDefault(x => x.Value);
                TaskCompletionSource?.SetResult(selectedView);
                // Dismissal is started but not awaited, because the result is already set at this
                // point.
                _ = RequestDismissFromSheetAsync().RunNonBlocking();
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Syrotec stereo pair - failed to proceed with pairing");
            }
        }

        private void RadioSelectionChanged(object e, string id)
        {
            // Any selection change enables the button, and nothing in this class disables it
            // again.
            if (_heroButton != null)
                _heroButton.IsEnabled = true;
        }
    }
}
