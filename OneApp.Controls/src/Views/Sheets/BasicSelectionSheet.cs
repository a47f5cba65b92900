/*
 * Shows a swipe-dismissable sheet with a title, body text and a footer of up to four buttons, and
 * reports the user's choice through a TaskCompletionSource. The constructor builds the layout in a
 * fixed order: first the container, which becomes Content, then the body text, then the button
 * container, each added into that container. The hero, primary and destructive buttons all run the
 * positive command, and the secondary button runs the negative one. Each command dismisses the
 * sheet before it sets true or false, and a cancelled close can set null instead when the model
 * asks for it.
 */
using System.Windows.Input;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Text;

namespace OneApp.Controls.Views.Sheets
{
    public class BasicSelectionSheet : SwipeSheetBase
    {
        private readonly BasicSelectionSheetModel _model;
        private readonly ICommand _positiveCommand;
        private readonly ICommand _negativeCommand;
        /// <summary>
        /// Callers await its Task for the answer: true from a positive button, false from the
        /// negative one, or null on a cancelled close when the model's TriggerCompletionOnDismiss
        /// is set. TrySetResult lets only the first of these results stick.
        /// </summary>
        public TaskCompletionSource<bool?> TaskCompletionSource { get; } = new();
        protected StackLayout _container = new StackLayout();

        public BasicSelectionSheet(BasicSelectionSheetModel model)
        {
            _model = model;
            _positiveCommand = new Command(async () => await PositiveResponseAsync());
            _negativeCommand = new Command(async () => await NegativeResponseAsync());

            TitleLabel = new HeadlineView();
            Title = _model.Title ?? string.Empty;
            SetupSwipeBar(true);
            SetupContainer();
            SetupBodyText();
            SetupButtons();
        }

        public override void Opened()
        {
        }

        public override void Closed(bool isCancelled)
        {
            // When the model does not ask for completion on dismiss, a cancelled close leaves the
            // task without a result, so an awaiting caller keeps waiting.
            if (isCancelled && _model.TriggerCompletionOnDismiss)
            {
                TaskCompletionSource.TrySetResult(default(bool?));
            }
        }

        private void SetupContainer()
        {
            _container.VerticalOptions = LayoutOptions.End;
            _container.Margin = new Thickness(0, 0, 0, 8);
            Content = _container;
        }

        private void SetupBodyText()
        {
            var bodyTextView = new BodyTextView();
            bodyTextView.Text = _model.BodyText;
            bodyTextView.MetaText = _model.BodyMetaText;
            _container.Children.Add(bodyTextView);
        }

        /// <summary>
        /// Buttons are registered in the order hero, secondary, primary, destructive, and a button
        /// is added only when its text is not null. A model with every text null gives an empty
        /// footer, so only a swipe can close the sheet.
        /// </summary>
        private void SetupButtons()
        {
            var buttonsModel = new FooterButtonContainerViewModel();
            
            if (_model.HeroButtonText != null)
            {
                buttonsModel.UseHeroButton(_model.HeroButtonText, _positiveCommand, null);
            }
            
            if (_model.NegativeButtonText != null)
            {
                buttonsModel.UseSecondaryButton(_model.NegativeButtonText, _negativeCommand, null);
            }
            
            if (_model.PositiveButtonText != null)
            {
                buttonsModel.UsePrimaryButton(_model.PositiveButtonText, _positiveCommand, null);
            }
            
            if (_model.DestructiveButtonText != null)
            {
                buttonsModel.UseDestructiveButton(_model.DestructiveButtonText, _positiveCommand, null);
            }
            
            var buttonContainer = new StickyButtonContainer();
            buttonContainer.SetBindingsForContainer(buttonsModel);
            _container.Children.Add(buttonContainer);
        }

        protected virtual Task PositiveResponseAsync()
        {
            return SetResultAndDismissAsync(true);
        }

        protected virtual Task NegativeResponseAsync()
        {
            return SetResultAndDismissAsync(false);
        }

        /// <summary>
        /// The dismissal is awaited before the result is set, so code resuming on the task runs
        /// after the sheet has been asked to go away. If the task already has a result, this value
        /// is dropped.
        /// </summary>
        protected virtual async Task SetResultAndDismissAsync(bool value)
        {
            await RequestDismissFromSheetAsync();
            TaskCompletionSource.TrySetResult(value);
        }
    }
}
