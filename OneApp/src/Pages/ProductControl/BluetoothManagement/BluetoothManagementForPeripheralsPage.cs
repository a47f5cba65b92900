/*
 * Shows two lists of peripheral devices, connected first and then disconnected, each under its own
 * section header, with a subtitle-only header closing the disconnected section. BindableLayout
 * fills the two AppStackLayout fields from the view model's device collections and renders each
 * item through an ActionCellDataTemplateSelector. PrepareUIElements builds the nested layouts,
 * wires the item sources, then sets the result as the page Container.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.BluetoothManagement;
using OneApp.Strings;

namespace OneApp.Pages.ProductControl.BluetoothManagement
{
    public class BluetoothManagementForPeripheralsPage : ContentArchetype
    {
        private readonly BluetoothManagementForPeripheralsViewModel _viewModel;
        private AppStackLayout _connectedStackLayout = new AppStackLayout(StackOrientation.Vertical);
        private AppStackLayout _disconnectedStackLayout = new AppStackLayout(StackOrientation.Vertical);

        public BluetoothManagementForPeripheralsPage(BluetoothManagementForPeripheralsViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            PrepareUIElements();
        }

        private void PrepareUIElements()
        {            
            // Both list headers get a fixed height of 20 units, while the bottom header keeps its
            // default size and carries only a subtitle.
            var connectedDevicesHeader = new SectionHeaderView { HeightRequest = 20 };            
            var notConnectedDevicesHeader = new SectionHeaderView { HeightRequest = 20 };

            var bottomSectionHeader = new SectionHeaderView();

            connectedDevicesHeader.Title = FeatureResources.GeneralConnectedDevices;
            notConnectedDevicesHeader.Title = FeatureResources.GeneralDisconnectedDevices;
            bottomSectionHeader.SubTitle = FeatureResources.BluetoothManagementForPeripheralBottomSubtitle;

            var contentLayout = new StackLayout();


            var connectedLayout = new StackLayout
            {
                Spacing = 8,
                VerticalOptions = LayoutOptions.Start
            };

            var disconnectedLayout = new StackLayout
            {
                Spacing = 8,
                VerticalOptions = LayoutOptions.Start                
            };

            // Adding connectedLayout first places the connected devices above the disconnected
            // ones.
            contentLayout.Children.Add(connectedLayout);
            contentLayout.Children.Add(disconnectedLayout);

            connectedLayout.Children.Add(connectedDevicesHeader);            
            connectedLayout.Children.Add(_connectedStackLayout);

            disconnectedLayout.Children.Add(notConnectedDevicesHeader);
            disconnectedLayout.Children.Add(_disconnectedStackLayout);
            disconnectedLayout.Children.Add(bottomSectionHeader);

            SetBindings();

            Container = contentLayout;
        }

        private void SetBindings()
        {
            // Each list gets its own selector instance, which chooses a cell template for each
            // item.
            BindableLayout.SetItemTemplateSelector(_connectedStackLayout, new ActionCellDataTemplateSelector());
            BindableLayout.SetItemTemplateSelector(_disconnectedStackLayout, new ActionCellDataTemplateSelector());
            // These are plain assignments, so each collection object is read once and replacing a
            // list on the view model is not seen. If the same collection implements
            // INotifyCollectionChanged, its change notifications let BindableLayout add or remove
            // children.
            BindableLayout.SetItemsSource(_connectedStackLayout, _viewModel.ListOfConnectedDevices);
            BindableLayout.SetItemsSource(_disconnectedStackLayout, _viewModel.ListOfDisconnectedDevices);
        }
    }
}
