/*
 * Adds a welcome view that draws over the base overview and overlay, and puts a snackbar bound to
 * the notification view model at the top of the overview.
 */
using OneApp.Controls.Views.Snackbars;
using OneApp.ViewModels.Music;

namespace OneApp.Views.Music;

public class TidalMusicView : MusicViewBase
{
    public TidalMusicView(TidalMusicViewModel viewModel) : base(viewModel)
    {
        var welcomeView = new TidalWelcomeView(viewModel.TidalWelcomeVM);
        ContentGrid.Children.Add(welcomeView);

        var messageView = new MelteFenSnackbarView();
        messageView.AttachViewModel(viewModel.NotificationVM);
        MediaOverview.AddTopContent(messageView);
    }
}
