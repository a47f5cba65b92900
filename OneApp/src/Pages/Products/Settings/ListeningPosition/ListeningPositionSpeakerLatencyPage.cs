/*
 * Builds a gap-free stack with body text and a two-segment control. The control lets the user pick
 * low or high latency and writes the choice back to the model's SelectedSegment through a two-way
 * binding.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Controls.Views.Tabbars;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;

using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

class ListeningPositionSpeakerLatencyPage : ContentArchetype
{
    private readonly ListeningPositionSpeakerLatencyPageModel _viewModel;

    public ListeningPositionSpeakerLatencyPage(ListeningPositionSpeakerLatencyPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        CreateUiElements();
    }

    private void CreateUiElements()
    {
        var stack = new StackLayout
        {
            Spacing = 0
        };

        // BodyText is copied once, so later changes to it are not shown.
        stack.Children.Add(new BodyTextView { Text = _viewModel.BodyText });
        var sc = new SegmentedControl
        {
            Margin = new Thickness(16, 8),
        };
        // The order of the AddSegment calls decides which segment is first. Swapping them would
        // swap what each SelectedSegment value means.
        sc.AddSegment(_viewModel.LowLatencyString);
        sc.AddSegment(_viewModel.HightLatencyString);
        sc.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(_viewModel.SelectedSegment), BindingMode.TwoWay);
        stack.Children.Add(sc);
        

        Container = stack;
    }
}
