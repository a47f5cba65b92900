/*
 * List sheet of selectable cells with an optional footer image, footer text and info command, all
 * fixed at construction.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Sheets;

public class HeroAnimationListSheetModel : ListSheetModelBase
{
    public HeroAnimationListSheetModel(string title, string description = "", string metaDescription = "",
        ObservableCollection<SelectableCellViewModel> listOfSelectableCellViewModels = null, ImageType? footer = null,
        ICommand infoCommand = null, string footerText = null) : base(title, description, metaDescription)
    {
        // The observable collection is kept by reference, so later changes to it are visible
        // through ControlScreenItems. It is null when no collection is passed.
        ControlScreenItems = listOfSelectableCellViewModels;
        Footer = footer;
        FooterText = footerText;
        InfoCommand = infoCommand;
    }

    public ObservableCollection<SelectableCellViewModel> ControlScreenItems { get; }

    public ImageType? Footer { get; }
    public string FooterText { get; }
    public ICommand InfoCommand { get; }
}
