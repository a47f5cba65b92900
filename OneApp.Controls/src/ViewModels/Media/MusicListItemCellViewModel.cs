/*
 * Concrete media list cell that adds nothing to its base.
 */
namespace OneApp.Controls.ViewModels.Media;

public class MusicListItemCellViewModel : MediaListItemCellViewModelBase
{
}
