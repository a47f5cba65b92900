/*
 * Builds the alarm add-or-edit screen as one vertical stack with no spacing: a time picker, three
 * action cells, a repeat-days title and day selector, then a volume title and slider. Each Setup
 * method appends to the same _stack, so the order of the constructor's calls is the order on
 * screen. Some controls are given a sub-view-model as a fixed binding context. Others bind by
 * property path through the inherited binding context, so only those follow later property
 * changes.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.Alarms;
using OneApp.Styles;

namespace OneApp.Pages.ProductControl.Alarms
{
    public class ProductAddOrEditAlarmPage : FixedArchetype
    {
        private ProductAddOrEditAlarmPageModel _viewModel;
        /// <summary>
        /// Created when the field is initialised, so it already exists when the constructor sets it
        /// as Container and the Setup methods fill it.
        /// </summary>
        private StackLayout _stack = new StackLayout();

        public ProductAddOrEditAlarmPage(ProductAddOrEditAlarmPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;

            _stack.Spacing = 0;
            Container = _stack;

            // Reordering these calls reorders the screen, because every method only appends to
            // _stack.
            SetupAlarmTimePicker();
            SetupCells();
            SetupAlarmDayIndicator();
            SetupVolumeSlider();
        }

        private void SetupAlarmTimePicker()
        {
            var timePicker = new CustomTimePicker();
            timePicker.SetBinding(CustomTimePicker.PickerModeProperty, nameof(_viewModel.PickerMode));
            timePicker.SetBinding(CustomTimePicker.SelectedTimeProperty, nameof(_viewModel.SelectedTime));
            _stack.Children.Add(timePicker);
        }

        private void SetupCells()
        {
            // BindingContext is read once here, so replacing MediaCellViewModel on the view model
            // later leaves this cell on the old instance. The two radio cells below differ: they
            // bind their context by path.
            var mediaSourceCell = new CommandActionCell
            {
                BindingContext = _viewModel.MediaCellViewModel
            };
            _stack.Children.Add(mediaSourceCell);

            var standbyCell = new RadioActionCell();
            standbyCell.SetBinding(BindableObject.BindingContextProperty, nameof(_viewModel.StandbyCellViewModel));
            _stack.Children.Add(standbyCell);

            var standbyAllCell = new RadioActionCell();
            standbyAllCell.SetBinding(BindableObject.BindingContextProperty, nameof(_viewModel.StandbyAllCellViewModel));
            _stack.Children.Add(standbyAllCell);
        }

        private void SetupAlarmDayIndicator()
        {
            var title = new H4Label
            {
                Margin = new Thickness(16, 28, 16, 4),
                TextColor = RalvinexColors.MetaGrey,
            };
            title.SetBinding(Label.TextProperty, nameof(_viewModel.RepeatDaysLabel));
            // The inverted converter shows the repeat-days title only while IsTimer is false. The
            // day indicator below uses the same rule, so both hide together for timers.
            title.SetBinding(IsVisibleProperty, nameof(_viewModel.IsTimer), converter: new CommunityToolkit.Maui.Converters.InvertedBoolConverter());
            _stack.Children.Add(title);

            var daysIndicator = new AlarmDayIndicator(true, SharedDimens.Spacing32)
            {
                Margin = new Thickness(8, 12),
                Spacing = (double)SharedDimens.Spacing16,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            daysIndicator.SetBinding(AlarmDayIndicator.ActiveDaysProperty, nameof(_viewModel.RepeatDays));
            daysIndicator.SetBinding(IsVisibleProperty, nameof(_viewModel.IsTimer), converter: new CommunityToolkit.Maui.Converters.InvertedBoolConverter());
            daysIndicator.SetBinding(AlarmDayIndicator.FirstDayOfWeekProperty, nameof(_viewModel.FirstDayOfWeek));
            daysIndicator.SetBinding(AlarmDayIndicator.ActiveDaysChangedCommandProperty, nameof(_viewModel.ActiveDaysChangedCommand));
            _stack.Children.Add(daysIndicator);
        }

        private void SetupVolumeSlider()
        {
            var title = new H4Label
            {
                Margin = new Thickness(16, 28, 16, 4),
                TextColor = RalvinexColors.MetaGrey,
            };
            title.SetBinding(Label.TextProperty, nameof(_viewModel.VolumeLabel));
            title.SetBinding(IsVisibleProperty, nameof(_viewModel.ShowVolumeSlider));
            _stack.Children.Add(title);

            // As with the media cell, the slider's context is fixed to VolumeSliderViewModel at
            // construction, while its title's visibility follows ShowVolumeSlider.
            var floatingSlider = new Controls.Views.Sliders.FloatingSlider();
            floatingSlider.BindingContext = _viewModel.VolumeSliderViewModel;
            _stack.Children.Add(floatingSlider);
        }
    }
}
