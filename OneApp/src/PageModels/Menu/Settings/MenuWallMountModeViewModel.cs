/*
 * Shows one switch bound to the wall-mount mode service's Enabled flag, plus a title and
 * description from string resources. The switch starts from the service's current value, and every
 * later change of the switch is written straight back to the service.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Protocol.Services;

namespace OneApp.PageModels.Menu.Settings
{
    public class MenuWallMountModeViewModel : ContentArchetypeViewModel
    {
        private readonly SwitchActionCellViewModel _wallMountModeSetupSwitch;

        public MenuWallMountModeViewModel(IWallMountModeService wallMountModeService)
        {
            _wallMountModeSetupSwitch = new SwitchActionCellViewModel(Strings.FeatureResources.WallMountModeSwitchTitle, wallMountModeService.Enabled);
            // The handler holds the service for as long as the switch lives, and it reads the
            // switch's Value rather than the event arguments.
            _wallMountModeSetupSwitch.ValueChanged += (_, _) => wallMountModeService.Enabled = _wallMountModeSetupSwitch.Value;
            wallMountModeService.Enabled = _wallMountModeSetupSwitch.Value;

            PageTitle = OneApp.Strings.FeatureResources.WallMountModeTitle;
        }

        public SwitchActionCellViewModel WallMountModeSetupSwitch => _wallMountModeSetupSwitch;

        public string WallMountModeSetupDescription => Strings.FeatureResources.WallMountModeSwitchDescription;
    }
}
