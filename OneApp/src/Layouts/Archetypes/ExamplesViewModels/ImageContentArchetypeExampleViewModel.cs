/*
 * Sets up the image-content example page with a title, a header image scaled to fill and crop, a
 * hero footer button, and a list of action cells for the view to bind. Every command runs the
 * empty handler, so a tap changes nothing.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Common;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

/// <summary>
/// This class is a usage example only. It shows how "ImageContentArchetypeViewModel" should be used,
/// with the models that is supported.
/// </summary>
public class ImageContentArchetypeExampleViewModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// This is a plain List and raises no collection-change notifications. Fill it before a view
    /// binds to it, as the constructor does here.
    /// </summary>
    public List<CommandActionCellViewModel> ActionCells { get; set; } = [];

    public ImageContentArchetypeExampleViewModel()
    {
        PageTitle = "Image content";
        // AspectFill fills the whole image area and crops the parts that overflow, so the image is
        // not letterboxed.
        ImageAspect = ImageAspect.AspectFill;
        ImageUrl = "https://images.example/sample-speaker.png";

        // The hero button's command is a new RelayCommand that wraps the empty handler. Running it
        // has no effect.
        FooterViewModel.UseHeroButton("Hero", new RelayCommand(EmptyCommand));

        // The list gets twelve cells: six labels, added twice in the same order. Each cell has its
        // own RelayCommand over the empty handler and shows a notification dot.
        // ImageContentArchetypeExample binds this list as the items of its stack layout.
        ActionCells.Add(new CommandActionCellViewModel("Setup overview", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Guides & FAQ", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Access control", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Call us", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Send us a message", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Send logs", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Setup overview", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Guides & FAQ", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Access control", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Call us", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Send us a message", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
        ActionCells.Add(new CommandActionCellViewModel("Send logs", new RelayCommand(EmptyCommand), isNotificationDotVisible: true));
    }

    /// <summary>
    /// This is a test method to get a running example.
    /// </summary>
    private void EmptyCommand() { }
}
