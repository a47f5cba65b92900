/*
 * Builds a settings page as a vertical stack of four switch cells, one for each toggle the page
 * model exposes, and sets it as the archetype's content.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.DualMode;
using OneApp.Translations;
using OneApp.Translations.Resources;

namespace OneApp.Pages.Products.DualMode
{
    public class DualModePage : ContentArchetype
    {
        private DualModePageModel _model;

        public DualModePage(DualModePageModel model) : base(model)
        {
            _model = model;
            // SetupDesign reads the toggle properties from _model, so it has to run after the
            // field is assigned.
            SetupDesign();
        }

        private void SetupDesign()
        {
            var container = new StackLayout();

            // Each cell gets its model through the constructor, and the order of the Children.Add
            // calls is the order on screen.
            var autoConnectBluetoothDescription = new SwitchActionCell(_model.AutoConnectBluetooth);
            container.Children.Add(autoConnectBluetoothDescription);

            var autoConnectDongleDescription = new SwitchActionCell(_model.AutoConnectDongle);
            container.Children.Add(autoConnectDongleDescription);

            var doNotDistrubInCall = new SwitchActionCell(_model.DoNotDisturbInCall);
            container.Children.Add(doNotDistrubInCall);

            var muteWhenInCall = new SwitchActionCell(_model.MuteWhenInCall);
            container.Children.Add(muteWhenInCall);

            // The four model properties are read only here, once, during construction.
            Container = container;
        }
    }
}
