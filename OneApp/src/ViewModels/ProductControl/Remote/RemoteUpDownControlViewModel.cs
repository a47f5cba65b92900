/*
 * Holds the commands and icon settings for one up/down pair of remote buttons. The product and the
 * up and down commands are fixed by the constructor. The stop commands, the general command with
 * its parameter, and the two icon values are plain auto-properties that the creator assigns
 * afterwards. They raise no change notification, so a view sees only values set before it binds.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Localization;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Logging;

namespace OneApp.ViewModels.ProductControl.Remote
{
    public class RemoteUpDownControlViewModel : ControlViewModelBase
    {

        public bool IconState { get; set; } = true;

        public RemoteUpDownControlViewModel(IProduct selectedProduct, RelayCommand upCommand, RelayCommand downCommand)
        {
            UpCommand = upCommand;
            DownCommand = downCommand;
            SelectedProduct= selectedProduct;
        }

        public IProduct SelectedProduct { get; }

        public FontImageEnum ImageTypeFirstState { get; set; }

        public FontImageEnum ImageTypeSecondState { get; set; }

        public RelayCommand<bool> GeneralCommand { get; set; }

        public bool GeneralCommandParameter { get; set; }

        public RelayCommand UpCommand { get; }

        public RelayCommand DownCommand { get; }

        public RelayCommand StopUpCommand { get; set; }

        public RelayCommand StopDownCommand { get; set; }
    }
}
