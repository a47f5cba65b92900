/*
 * Lays out an image, a title, a description, a hint and a close/OK button pair in a five-row grid,
 * binding each part to a view model from the HeroContentSheetModel. Callers await OnCompletionTask
 * for the outcome. While the sheet is open, the model's SheetDismissed event dismisses it and
 * completes the task with the event's bool. Closing completes the task with false if no result was
 * set before.
 */
using OneApp.Controls.Extensions;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Controls.Views.Sheets;

public class HeroContentSheet : TitleSwipeSheetBase
{
    private readonly HeroContentSheetModel _model;
    private readonly CustomImage _image = new CustomImage();
    private readonly H2Label _titleLabel = new H2Label();
    private readonly B11Label _descriptionLabel = new B11Label();
    private readonly B21Label _hintLabel = new B21Label();
    private readonly SecondaryButton _closeButton = new SecondaryButton();
    private readonly HeroButton _okButton = new HeroButton();
    private readonly TaskCompletionSource<bool> _onCompletionSource = new TaskCompletionSource<bool>();

    public HeroContentSheet(HeroContentSheetModel model)
    {
        _model = model;

        SetUpComponents();
    }

    /// <summary>
    /// Completes only once; any later TrySetResult call is ignored.
    /// </summary>
    public Task<bool> OnCompletionTask => _onCompletionSource.Task;

    public override void Opened()
    {
        _model.SheetDismissed += DismissSheet;
    }

    public override void Closed(bool isCancelled)
    {
        _model.SheetDismissed -= DismissSheet;
        // TrySetResult leaves an earlier result from DismissSheet in place, so false reaches
        // callers only when no result was set before the sheet closed.
        _onCompletionSource.TrySetResult(false);
        base.Closed(isCancelled);
    }

    private void SetUpComponents()
    {
        var content = new Grid();

        // Star heights 5:1:1:1:2 split the height into ten parts. The image row takes 5 of the 10,
        // title, description and hint take 1 each, and the buttons take 2.
        content.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength(2, GridUnitType.Star) },
            };

        content.RowSpacing = SharedDimens.Spacing8;
        content.Padding = new Thickness(SharedDimens.Spacing16, 0);
        content.Margin = SharedDimens.Spacing8;

        _image.LocalImage = _model.ImageType;

        _titleLabel.AttachViewModel(_model.TitleViewModel);

        _descriptionLabel
           .AllowMultiLine()
           .AttachViewModel(_model.DescriptionViewModel);

        _hintLabel
            .AllowMultiLine()
            .AttachViewModel(_model.HintViewModel);

        _closeButton.AttachViewModel(_model.CloseButtonViewModel);
        _okButton.AttachViewModel(_model.OkButtonViewModel);

        // The stack is vertical by default, so the close button sits above the OK button.
        var buttonsLayout = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, SharedDimens.Spacing24),
            Spacing = SharedDimens.Spacing8,
            HorizontalOptions = LayoutOptions.Fill,
            Children =
                {
                    _closeButton,
                    _okButton
                }
        };
        content.AddWithSpan(_image, 0, 0);
        content.AddWithSpan(_titleLabel, 1, 0);
        content.AddWithSpan(_descriptionLabel, 2, 0);
        content.AddWithSpan(_hintLabel, 3, 0);
        content.AddWithSpan(buttonsLayout, 4, 0);

        Content = content;
    }

    private void DismissSheet(object sender, EventArg<bool> e)
    {
        // Dismissal is started without awaiting, and the result is set right away rather than
        // after the sheet has closed.
        BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync());
        _onCompletionSource.TrySetResult(e.Data);
    }
}
