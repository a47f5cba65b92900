/*
 * Sheet model with an image type, title, description and hint labels, close and OK buttons, and a
 * dismissal event that carries a confirmation flag.
 */
using System;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Events;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Sheets;

public class HeroContentSheetModel
{
    public ImageType ImageType { get; set; }

    /// <summary>
    /// Each child view model is created once along with the model, so callers configure these
    /// instances in place; the properties cannot be reassigned.
    /// </summary>
    public LabelViewModel TitleViewModel { get; } = new(true);
    public LabelViewModel DescriptionViewModel { get; } = new(true);
    public LabelViewModel HintViewModel { get; } = new(true);
    public ButtonViewModel CloseButtonViewModel { get; } = new();
    public ButtonViewModel OkButtonViewModel { get; } = new();

    public event EventHandler<EventArg<bool>> SheetDismissed;

    public virtual void RequestDismissFromSheet(bool isConfirmed)
    {
        // Virtual, so subclasses can add work. The flag reaches SheetDismissed handlers wrapped in
        // an EventArg.
        SheetDismissed?.Invoke(this, new EventArg<bool>(isConfirmed));
    }
}
