/*
 * Extends the shared music view by adding a flow button, then a snackbar attached to the
 * notification view model, to the media overview's top area.
 */
using OneApp.Controls.Views.Snackbars;
using OneApp.ViewModels.Music;
using OneApp.Views.Media;

namespace OneApp.Views.Music;

public class DeezerMusicView : MusicViewBase
{
    public DeezerMusicView(DeezerMusicViewModel viewModel) : base(viewModel)
    {
        var flowButton = new DeezerFlowButton(viewModel.FlowButtonVM);

        MediaOverview.AddTopContent(flowButton);

        var snackbarView = new MelteFenSnackbarView();
        snackbarView.AttachViewModel(viewModel.NotificationVM);

        MediaOverview.AddTopContent(snackbarView);
    }
}
