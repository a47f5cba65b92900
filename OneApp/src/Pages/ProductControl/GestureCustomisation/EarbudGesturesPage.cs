/*
 * Builds the earbud gesture personalization screen as a single vertical stack: a title label, a
 * persistent warning about connecting both earbuds, a command cell for the double-tap action, and
 * a fixed description text below it. Only the warning's visibility is bound, and the other texts
 * are set once from resources.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.AppControls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.GestureCustomisation;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Pages.ProductControl.GestureCustomisation
{
    public class EarbudGesturesPage : FixedArchetype
    {
        public EarbudGesturesPage(EarbudGesturesPageViewModel viewModel) : base(viewModel)
        {
            PrepareUI(viewModel);
        }

        private void PrepareUI(EarbudGesturesPageViewModel viewModel)
        {
            var mainStackLayout = new StackLayout();
            Container = mainStackLayout;

            // The margin pads only the left and right sides by Spacing8, with no vertical margin.
            var headerTitleLabel = new B12Label
            {
                Text = FeatureResources.SettingsButtonPersonalization,
                Margin = new Thickness(SharedDimens.Spacing8, 0),
            };

            mainStackLayout.Children.Add(headerTitleLabel);

            // Double tap action check for earbuds
            var notificationView = new AppNotificationView
            {
                NotificationType = Core.Models.Messaging.NotificationType.WarningPersistent,
                Text = FeatureResources.ConnectBothEarbudsToCustomizeTheGesture,
            };
            // The warning is visible exactly when CanCustomizeGesture is true, resolved through
            // the inherited binding context.
            notificationView.SetBinding(View.IsVisibleProperty, nameof(viewModel.CanCustomizeGesture));
            mainStackLayout.Children.Add(notificationView);

            // The cell's context is taken from CommandCellViewModel once, at construction.
            var doubleTapActionSwitch = new CommandActionCell
            {
                BindingContext = viewModel.CommandCellViewModel,
            };
            mainStackLayout.Children.Add(doubleTapActionSwitch);

            var actionDescription = new BodyTextView
            {
                Text = FeatureResources.GestureDoubleTapActionDescription
            };

            mainStackLayout.Children.Add(actionDescription);
        }
    }
}
